// Stand-in for WPF's message box, so that the library runs here under Mono, where WPF is not
// installed. It holds only what the library calls: MessageBox.Show(string) writes its text to
// standard error and returns OK.
using System;

namespace System.Windows
{
    public enum MessageBoxResult
    {
        OK = 1
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            Console.Error.WriteLine(messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}
