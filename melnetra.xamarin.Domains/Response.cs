/*
 * Wraps a payload of any type with a success flag, message code and auth token.
 */
namespace melnetra.xamarin.Domains
{
	public class Response<T>
	{
		public bool IsSuccess { get; set; }
		public string MessageCode { get; set; }
		public string AuthToken { get; set; }
		public T Data { get; set; }

		public Response ()
		{
		}
	}
}
