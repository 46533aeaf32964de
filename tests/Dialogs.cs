using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace AutoUpdate.Tests
{
    /// <summary>
    /// Answers every message box that the code under test opens on this thread, as a person would,
    /// and keeps the text of each one.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        public readonly List<string> Shown = new List<string>();
        private readonly Timer _timer = new Timer { Interval = 100 };

        public Dialogs(DialogResult answer)
        {
            _timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text == null || f.DialogResult != DialogResult.None)
                        continue;
                    Shown.Add((string)text.GetValue(f));
                    f.DialogResult = answer;
                    break;
                }
            };
            _timer.Start();
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
