/*
 * Translates the program's SMTP and POP3 authentication settings into the Dart.Mail library's
 * Authentication values. The two Convert overloads are independent and share no state.
 */
using BelneLin.Pop3;
using BelneLin.Smtp;
using System;

namespace BelneLin.Notifications
{
  internal static class EmailAuthenticationConverter
  {
    internal static Dart.Mail.Authentication Convert(SmtpAuthType smtpAuthType)
    {
      switch (smtpAuthType)
      {
        case SmtpAuthType.Anonymous:
          return Dart.Mail.Authentication.Anonymous;
        case SmtpAuthType.Login:
          return Dart.Mail.Authentication.Login;
        case SmtpAuthType.Plain:
          return Dart.Mail.Authentication.Plain;
        case SmtpAuthType.NTLM:
          return Dart.Mail.Authentication.NTLM;
        case SmtpAuthType.CramMd5:
          return Dart.Mail.Authentication.CramMd5;
        case SmtpAuthType.Auto:
          return Dart.Mail.Authentication.Auto;
        case SmtpAuthType.ClearText:
          return Dart.Mail.Authentication.Clear;
        case SmtpAuthType.OAuth2:
          return Dart.Mail.Authentication.OAuth2;
      }
      // Any SMTP value not matched above, such as an out-of-range integer cast to the enum, falls
      // back to Auto rather than throwing.
      return Dart.Mail.Authentication.Auto;
    }

    internal static Dart.Mail.Authentication Convert(Pop3AuthType pop3AuthType)
    {
      switch (pop3AuthType)
      {
        case Pop3AuthType.Anonymous:
          return Dart.Mail.Authentication.Anonymous;
        case Pop3AuthType.NTLM:
          return Dart.Mail.Authentication.NTLM;
        case Pop3AuthType.OAuth2:
          return Dart.Mail.Authentication.OAuth2;
      }
      // Only Anonymous, NTLM and OAuth2 get their own POP3 mapping, so every other Pop3AuthType
      // value yields Auto.
      return Dart.Mail.Authentication.Auto;
    }
  }
}
