/*
 * A window that shows a ThirdPartyApp's name and parameters, a progress bar and a growing message
 * log. Its public methods may be called from any thread. Each one wraps its control change in an
 * action and hands it to OnWindowThread. If the window handle does not exist yet, OnWindowThread
 * stores the action in pending; otherwise it posts it with BeginInvoke. OnHandleCreated later
 * posts everything stored, in order. Current holds one instance in a static property.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MelvanoModels;

namespace MelvanoTrestle
{
    public class LoadProgress : Form
    {
        public static LoadProgress Current { get; set; }

        private readonly Label nameLabel = new Label();
        private readonly TextBox parametersBox = new TextBox();
        private readonly ProgressBar progressBar = new ProgressBar();
        private readonly TextBox messagesBox = new TextBox();

        // Calls made before the window's handle exists wait here until it does.
        private readonly List<Action> pending = new List<Action>();
        /// <summary>
        /// This flag changes only inside the pending lock. Each action is therefore either queued
        /// before the drain in OnHandleCreated, or posted directly once the flag is true.
        /// </summary>
        private bool handleReady;

        public LoadProgress()
        {
            Text = "Melvano UWP Integrator";
            ClientSize = new Size(520, 360);

            nameLabel.Dock = DockStyle.Top;
            nameLabel.Height = 24;
            nameLabel.Text = "Waiting for a request...";

            parametersBox.Dock = DockStyle.Top;
            parametersBox.Height = 110;
            parametersBox.Multiline = true;
            parametersBox.ReadOnly = true;
            parametersBox.ScrollBars = ScrollBars.Vertical;

            progressBar.Dock = DockStyle.Top;

            messagesBox.Dock = DockStyle.Fill;
            messagesBox.Multiline = true;
            messagesBox.ReadOnly = true;
            messagesBox.ScrollBars = ScrollBars.Both;

            // The last one added is docked first, so this puts them top to bottom.
            Controls.AddRange(new Control[] { messagesBox, progressBar, parametersBox, nameLabel });
        }

        public void SetProgress(int value)
        {
            // Setting Value outside Minimum..Maximum throws, so the value is clamped first. With
            // the default 0..100 range, 150 shows as 100 and -5 shows as 0.
            OnWindowThread(() => progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, value)));
        }

        public void LogMessage(string message)
        {
            // A multiline TextBox needs the platform line break, so bare \n is converted to it.
            // Each message also ends with a line break, so the next message starts on a new line.
            OnWindowThread(() => messagesBox.AppendText(message.Replace("\n", Environment.NewLine) + Environment.NewLine));
        }

        public void LoadDetails(ThirdPartyApp app)
        {
            OnWindowThread(() =>
            {
                nameLabel.Text = "Name: " + app.Name;
                var lines = new List<string>();
                // The lines are replaced, not appended. A null or empty Parameter collection
                // leaves the box empty.
                if (app.Parameter != null)
                    foreach (var parameter in app.Parameter)
                        lines.Add(parameter.Key + " = " + parameter.Value);
                parametersBox.Lines = lines.ToArray();
            });
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            lock (pending)
            {
                handleReady = true;
                // Actions are posted in the order the calls were made, so progress updates and log
                // lines keep that order.
                foreach (Action action in pending)
                    BeginInvoke(action);
                pending.Clear();
            }
        }

        private void OnWindowThread(Action action)
        {
            lock (pending)
            {
                // Always posted: under Mono, InvokeRequired is false until the handle's creation
                // has returned, so it cannot tell the window's thread apart in the meantime.
                if (!handleReady)
                    pending.Add(action);
                else
                    BeginInvoke(action);
            }
        }
    }
}
