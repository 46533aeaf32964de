namespace AutoUpdate
{
    partial class fm_AutoUpdate
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 구성 요소 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.progress_Updater = new DevExpress.XtraEditors.ProgressBarControl();
            this.lbl_update = new AutoUpdate.C_LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.progress_Updater.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // progress_Updater
            // 
            this.progress_Updater.Location = new System.Drawing.Point(3, 12);
            this.progress_Updater.Name = "progress_Updater";
            this.progress_Updater.Size = new System.Drawing.Size(629, 30);
            this.progress_Updater.TabIndex = 1;
            // 
            // lbl_update
            // 
            this.lbl_update.Appearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.lbl_update.Appearance.Options.UseBorderColor = true;
            this.lbl_update.Appearance.Options.UseTextOptions = true;
            this.lbl_update.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lbl_update.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbl_update.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.lbl_update.Location = new System.Drawing.Point(3, 49);
            this.lbl_update.Name = "lbl_update";
            this.lbl_update.Size = new System.Drawing.Size(629, 30);
            this.lbl_update.TabIndex = 2;
            this.lbl_update.Text = ".....";
            // 
            // fm_AutoUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(633, 91);
            this.Controls.Add(this.lbl_update);
            this.Controls.Add(this.progress_Updater);
            this.Name = "AutoUpdate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.Shown += new System.EventHandler(this.AutoUpdate_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.progress_Updater.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.ProgressBarControl progress_Updater;
        private C_LabelControl lbl_update;
    }
}
