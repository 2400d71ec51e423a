/*
 * Plain holder of gateway credentials that the SMS clients read when they build requests. Some
 * clients use UserName and Password, others ApiId, and Sender is optional for some.
 */
namespace BelneLin.SMS;

public class SmsParams
{
    public string Sender { get; set; } = string.Empty;

    public string UserName { get; set; } = string.Empty;

    public string Password { get; set; } = string.Empty;

    /// <summary>
    /// Read by the clients that authenticate with a key instead of a user name and password.
    /// </summary>
    public string ApiId { get; set; } = string.Empty;

    public SmsParams()
    {
    }

    /// <summary>
    /// Both overloads chain to this() so that Sender and ApiId keep their empty-string defaults and
    /// are never left null.
    /// </summary>
    public SmsParams(string userName,
                     string password) : this()
    {
        UserName = userName;
        Password = password;
    }

    public SmsParams(string userName,
                     string password,
                     string sender) : this()
    {
        UserName = userName;
        Password = password;
        Sender = sender;
    }
}
