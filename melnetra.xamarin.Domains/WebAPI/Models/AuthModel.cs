/*
 * Same shape as the Models AuthModel, but the user is identified by UserID.
 */
namespace WebAPI.Models
{
	public class AuthModel
	{
		public string IsSuccess { get; set; }
		public string Msg { get; set; }
		public string Auth_Token { get; set; }
		public string UserID { get; set; }
	}
}
