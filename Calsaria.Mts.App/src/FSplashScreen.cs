/*
 * Shows and closes one borderless start-up window through a shared static reference. ShowForm
 * creates and shows it only when the reference is null. CloseForm clears the reference first, then
 * closes and disposes the window on the thread that created it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Calsaria.Mts.Controls;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// The window shown while the program starts (licence check, device search). Only one is
    /// open at a time; CloseForm may be called from any thread and when none is open.
    /// </summary>
    public class FSplashScreen : FormMts
    {
        private static FSplashScreen frmSplashScreen = null;
        private LabelMts lblText;

        public FSplashScreen()
        {
            lblText = new LabelMts();
            lblText.Dock = DockStyle.Fill;
            lblText.TextAlign = ContentAlignment.MiddleCenter;
            lblText.BackColor = Color.FromArgb(223, 233, 245);
            lblText.Font = new Font("Arial", 14F, FontStyle.Bold);
            lblText.Text = Application.ProductName + " V" + Application.ProductVersion;
            Controls.Add(lblText);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            Size = new Size(480, 200);
        }

        public static void ShowForm()
        {
            if (frmSplashScreen != null)
                return;
            frmSplashScreen = new FSplashScreen();
            frmSplashScreen.Show();
            // Processes pending messages so the new window can paint before the caller goes on
            // with work on the same thread.
            Application.DoEvents();
        }

        public static void CloseForm()
        {
            FSplashScreen frm = frmSplashScreen;
            // Cleared before closing, so a repeated CloseForm returns at once and a later ShowForm
            // can create a fresh window.
            frmSplashScreen = null;
            if (frm == null || frm.IsDisposed)
                return;
            // Invoke waits until the close and dispose have run on the window's own thread.
            if (frm.InvokeRequired)
                frm.Invoke(new Action(() => { frm.Close(); frm.Dispose(); }));
            else
            {
                frm.Close();
                frm.Dispose();
            }
        }
    }
}
