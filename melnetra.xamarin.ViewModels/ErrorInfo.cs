/*
 * Holds one message text, built by LoginViewModel.Login and handed to OnErrorEvent.
 */
namespace melnetra.xamarin.ViewModels
{
    public class ErrorInfo
    {
        public string ErrorMessage { get; set; }
    }
}
