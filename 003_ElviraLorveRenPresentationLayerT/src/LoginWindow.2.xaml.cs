using System.Windows;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
	public partial class LoginWindow : Window
	{
		private string _userName;

		public string UserName
		{
			get => _userName;
			set
			{
				_userName = value;
				txtUserName.Text = value;
			}
		}
		public string Password { get; set; }

		public LoginWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Credentials are only copied here; checking them is left to whoever opened the dialog and
		/// reads DialogResult.
		/// </summary>
		private void BtnLogin_OnClick(object sender, RoutedEventArgs e)
		{
			UserName = txtUserName.Text;
			Password = txtPassword.Password;
			DialogResult = true;
			Close();
		}

		private void BtnCancel_OnClick(object sender, RoutedEventArgs e)
		{
			// Cancelling clears both values so a caller cannot read stale input after a false
			// result.
			UserName = string.Empty;
			Password = string.Empty;
			DialogResult = false;
			Close();
		}
	}
}
