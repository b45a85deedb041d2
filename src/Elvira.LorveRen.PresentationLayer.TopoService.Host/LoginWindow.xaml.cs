/*
 * Login dialog: Login copies the typed user name and password into UserName and Password and
 * closes with DialogResult true, while Cancel blanks both and closes with false.
 */
using System.Windows;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
    /// <summary>
    /// Interaction logic for LoginWindow.xaml
    /// </summary>
    public partial class LoginWindow : Window
    {
        private string _userName;

        public string UserName
        {
            get => _userName;
            // Setting UserName also writes the text box, so a caller can prefill it before showing
            // the window.
            set => txtUserName.Text = _userName = value;
        }

        public string Password { get; set; }

        public LoginWindow()
        {
            InitializeComponent();
        }

        private void BtnLogin_OnClick(object sender, RoutedEventArgs e)
        {
            UserName = txtUserName.Text;
            Password = txtPassword.Password;

            // WPF allows setting DialogResult only on a window opened with ShowDialog.
            DialogResult = true;
            Close();
        }

        private void BtnCancel_OnClick(object sender, RoutedEventArgs e)
        {
            UserName = string.Empty;
            Password = string.Empty;

            DialogResult = false;
            Close();
        }
    }
}
