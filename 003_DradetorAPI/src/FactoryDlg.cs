using Dradetor.API.WPF;

namespace Dradetor.API;

/// <summary>API settings: the user to log in as</summary>
class FactoryDlg : PXWindow
{
	public FactoryDlg ()
	{
		Init (XLator.XL (Str.Settings), EFlag.DefaultDlg | EFlag.SizeToContent | EFlag.OKButton | EFlag.CancelButton | EFlag.OKDefault);
		var sp = new StackPanel ();
		sp.AddRowCombo (XLator.XL (Str.User), User.All.Select (x => x.Login).ToList (), out _, out var cbUser);
		sp.AddRowPwdBx (XLator.XL (Str.Password), out _, out var pwBox);
		cbUser.Text = Factory.User?.Login ?? User.DefaultLoginName;
		Panel.Children.Add (sp);
		// Logs in with the entered user unless the dialog was cancelled.
		Closed += (s, e) =>
		{
			if (!Cancelled)
				Factory.Login (cbUser.Text, pwBox.Password);
		};
	}
}
