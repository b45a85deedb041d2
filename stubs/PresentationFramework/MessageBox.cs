/*
 * Stand-in for WPF's PresentationFramework, which Mono lacks, with only the MessageBox call the
 * host's view models make. WPF cannot show windows here, so it shows nothing and answers OK; it
 * lets the tests run the host's view models under Mono. The host itself builds against the real
 * WPF.
 */
namespace System.Windows
{
    public enum MessageBoxButton
    {
        OK = 0,
        OKCancel = 1,
        YesNoCancel = 3,
        YesNo = 4
    }

    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return MessageBoxResult.OK;
        }
    }
}
