using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace Calsaria.Mts.Controls
{
	/// <summary>
	/// Base of the product's dialogs: a help provider pointing at the help file, an error provider
	/// for input checks, translation of the texts when the form loads, and fading the form out
	/// while another window is in front of it.
	/// </summary>
	public class FormMts : Form
	{
		protected HelpProvider helpProvider;
		protected ErrorProvider errProvider;
		private IContainer componentsMts;

		public FormMts()
		{
			componentsMts = new Container();
			helpProvider = new HelpProvider();
			helpProvider.HelpNamespace = CHelp.GetHelpFileName();
			errProvider = new ErrorProvider(componentsMts);
			errProvider.ContainerControl = this;
		}

		/// <summary>
		/// Sets the texts of the form in the current UI language. Called when the form loads and
		/// again when the language changes.
		/// </summary>
		public virtual void Translate()
		{
		}

		/// <summary>Lowers the opacity step by step to intOpacityPercent (0..100).</summary>
		public void FadeOut(int intOpacityPercent)
		{
			double dblTarget = Math.Max(0, Math.Min(100, intOpacityPercent)) / 100.0;
			for (double d = Opacity; d > dblTarget; d -= 0.05)
			{
				Opacity = d;
				Thread.Sleep(5);
			}
			Opacity = dblTarget;
		}

		/// <summary>Brings the form back to full opacity.</summary>
		public void FadeIn()
		{
			for (double d = Opacity; d < 1; d += 0.05)
			{
				Opacity = d;
				Thread.Sleep(5);
			}
			Opacity = 1;
		}

		/// <summary>
		/// Enables or disables the commands of the form, e.g. while a dialog started from it runs:
		/// every button and every hosted WPF menu, in all nested containers.
		/// </summary>
		public void EnableButtons(bool blnEnable)
		{
			EnableButtons(this.Controls, blnEnable);
		}

		private static void EnableButtons(Control.ControlCollection controls, bool blnEnable)
		{
			foreach (Control ctl in controls)
			{
				if (ctl is ButtonBase || ctl is System.Windows.Forms.Integration.ElementHost)
					ctl.Enabled = blnEnable;
				else
					EnableButtons(ctl.Controls, blnEnable);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			Translate();
			base.OnLoad(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (componentsMts != null) componentsMts.Dispose();
				if (helpProvider != null) helpProvider.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
