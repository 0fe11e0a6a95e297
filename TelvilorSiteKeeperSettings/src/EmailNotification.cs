/*
 * Extends the notification filter with one recipient address and delivers an alert to that address
 * as an HTML email. Send checks the SMTP server and sender, then has FillMailMessage build the
 * message from a template file. FillMailMessage replaces placeholders with the alert values and
 * the inherited Severity, and Send hands the result to one of two SmtpClientSend overloads
 * depending on whether authentication is wanted. Failures from address parsing, reading the
 * template and SMTP delivery surface as EmailNotificationException. The three binding properties
 * turn the inherited filter lists into comma-separated text for grids, and back again.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Xml.Serialization;
using Telvilor.SiteKeeper.Settings.Exceptions;
using System.Net.Mail;

namespace Telvilor.SiteKeeper.Settings
{
    public class EmailNotification : Notification
    {
        #region Public Constants

        /// <summary>
        /// Placeholder tokens are matched literally and case-sensitively in the template body, and
        /// FillMailMessage replaces every occurrence of each one.
        /// </summary>
        private const string ALERT_TEMPLATE = "#ALERT#";

        private const string KNET_IP_TEMPLATE = "#KNetIP#";

        private const string KNET_NAME_TEMPLATE = "#NAME#";

        private const string ALERT_DETAILS = "#DETAILS#";

        private const string ALERT_SEVERITY = "#SEVERITY#";

        /// <summary>
        /// The binding getters show this text when the matching All flag is set, and show
        /// NONE_MESSAGE when the list is null or empty.
        /// </summary>
        public const string ALL_MESSAGE = "All";

        public const string NONE_MESSAGE = "None";

        #endregion

        #region Private Constants

        private const string EMAIL_SUBJECT = "Site Control Notification";
        /// <summary>
        /// This is a relative name, so File.ReadAllText resolves it against the process's current
        /// working directory.
        /// </summary>
        private const string EMAIL_TEMPLATE_FILE = "EmailTemplate.html";

        private const string MESS_SEND_OPTION_FAIL = "Send Email fails, can not get Email sending option.";
        private const string MESS_INVALID_EMAIL = "Wrong email address.";
        private const string MESS_TEMPLATE_FILE_ERROR = "Template file error.";
        private const string MESS_SEND_FAIL = "Send email fails.";

        #endregion

        #region Public Properties

        /// <summary>
        /// The email address
        /// </summary>
        public string EMail { get; set; }

        /// <summary>
        /// The IP list as a string that separates the IPs with commas for data binding
        /// </summary>
        [XmlIgnore]
        public string IpsGridBinding
        {
            get
            {
                if (AllIps)
                    return ALL_MESSAGE;
                string bindingString = string.Empty;
                if (IPs != null && IPs.Count > 0)
                    bindingString = string.Join(", ", IPs.ToArray());
                else
                    bindingString = NONE_MESSAGE;
                return bindingString;
            }
            set
            {
                // The setter clears and refills the existing list instead of replacing it, and it
                // leaves AllIps as it was. Splitting on commas and then trimming lets the getter's
                // ", " output round-trip: "a, b" splits into "a" and " b", which are stored as "a"
                // and "b". An empty value stores one empty entry.
                if (IPs != null)
                {
                    IPs.Clear();
                    string[] strArray = value.Split(',');
                    foreach (string ipString in strArray)
                    {
                        IPs.Add(ipString.Trim());
                    }
                }
            }
        }

       
        /// <summary>
        /// The Alert groups as a string that separates the groups with commas for data binding
        /// </summary>
        [XmlIgnore]
        public string AlertGroupBinding
        {
            get
            {
                if (AllAlertGroups)
                    return ALL_MESSAGE;

                string bindingString = string.Empty;
                if (AlertGroups != null && AlertGroups.Count > 0)
                    bindingString = string.Join(", ", AlertGroups.ToArray());
                else
                    bindingString = NONE_MESSAGE;

                return bindingString;
            }
            set
            {
                // Follows the same rules as the IpsGridBinding setter: the list is refilled in
                // place and AllAlertGroups is left unchanged.
                if (AlertGroups != null)
                {
                    AlertGroups.Clear();
                    string[] strArray = value.Split(',');
                    foreach (string groupString in strArray)
                    {
                        AlertGroups.Add(groupString.Trim());
                    }
                }
            }
        }

        /// <summary>
        /// The alerts as a string that separates the alerts with commas for data binding
        /// </summary>
        [XmlIgnore]
        public string AlertTypesBinding
        {
            get
            {
                if (AllAlertTypes)
                    return ALL_MESSAGE;

                string bindingString = string.Empty;
                if (AlertTypes != null && AlertTypes.Count > 0)
                    bindingString = string.Join(", ", AlertTypes.ToArray());
                else
                    bindingString = NONE_MESSAGE;

                return bindingString;
            }
            set
            {
                // Follows the same rules as the IpsGridBinding setter: the list is refilled in
                // place and AllAlertTypes is left unchanged.
                if (AlertTypes != null)
                {
                    AlertTypes.Clear();
                    string[] strArray = value.Split(',');
                    foreach (string alertString in strArray)
                    {
                        AlertTypes.Add(alertString.Trim());
                    }
                }
            }
        }
        #endregion

        #region Constructors & Destructors

        /// <summary>
        /// Default ctor
        /// </summary>
        public EmailNotification()
        {
            // The base constructor has already created empty lists and set every All flag to true,
            // so a new instance matches every alert.
            EMail = string.Empty;
        }


        /// <summary>
        /// Create a notification based on an EMail
        /// </summary>
        /// <param name="email"></param>
        public EmailNotification(string email)
        {
            EMail = email;
        }

        /// <summary>
        /// Create a notification from another notification
        /// </summary>
        /// <param name="source"></param>
        public EmailNotification(EmailNotification source)
            : base(source)
        {
            // The base copy constructor copies list elements into new lists, so the copy can be
            // edited without changing source.
            EMail = source.EMail;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Return the EMail as it's string representation
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return EMail;
        }

        /// <summary>
        /// Send the alert through Emails
        /// </summary>
        /// <param name="alert"></param>
        public void Send(string alert, string roomName, string roomIP, string alertGroup, string smtpServer, string fromAddress, bool authenticate, string login, string password, bool enableSSL)
        {
            // This check runs before any MailMessage exists, so nothing needs disposing when it
            // throws. Only a null or empty value is rejected here.
            if (string.IsNullOrEmpty(smtpServer) || string.IsNullOrEmpty(fromAddress))
                
                throw new EmailNotificationException(MESS_SEND_OPTION_FAIL);
            MailMessage email = new MailMessage();

            try
            {
                // The handlers below do not catch FillMailMessage's own
                // EmailNotificationException, so it propagates unchanged, while the finally block
                // still disposes the message. The alertGroup argument fills the #DETAILS#
                // placeholder and roomIP fills #KNetIP#.
                FillMailMessage(ref email, alert, roomName, roomIP, alertGroup, fromAddress);
                // Only the authenticated overload applies login, password and enableSSL; the other
                // overload sets neither credentials nor EnableSsl.
                if (!authenticate)
                    SmtpClientSend(email, smtpServer, fromAddress);
                else
                    SmtpClientSend(email, smtpServer, fromAddress, login, password, enableSSL);
            }
            catch (SmtpException smtpEx)
            {
                // SmtpException and InvalidOperationException are both wrapped with the same
                // message, and the original exception is kept as the inner exception.
                throw new EmailNotificationException(MESS_SEND_FAIL,smtpEx);
            }
            catch (InvalidOperationException invalidOpeEx)
            {
                throw new EmailNotificationException(MESS_SEND_FAIL,invalidOpeEx);
            }
            finally
            {
                email.Dispose();
            }
        }
        #endregion
        /// <summary>
        /// From and Subject are assigned, but the recipient is added with To.Add, so the method
        /// expects a freshly created message.
        /// </summary>
        private void FillMailMessage(ref MailMessage email,string alert, string roomName, string knetIP,string details, string fromAddress)
        {
            // non-semantic exceptions may occur and must be taken in account - EmailNotificationEx

            //set from address
            try
            {
                // MailAddress and To.Add report a malformed fromAddress or EMail as
                // FormatException, which is rethrown as MESS_INVALID_EMAIL.
                email.From = new MailAddress(fromAddress);
                //set subject
                email.Subject = EMAIL_SUBJECT;
                email.To.Add(EMail);
            }
            catch (FormatException fex)
            {
                throw new EmailNotificationException(MESS_INVALID_EMAIL,fex);
            }
            
                email.IsBodyHtml = true;

                string body = string.Empty;
                try
                {
                    // The template is read on every send, so changes to the file apply to the next
                    // alert. A missing file or folder raises an exception derived from
                    // IOException, so it is wrapped here too.
                    body = File.ReadAllText(EMAIL_TEMPLATE_FILE);
                }
                catch (IOException ioex)
                {
                    throw new EmailNotificationException(MESS_TEMPLATE_FILE_ERROR,ioex);
                }
                body = body.Replace(ALERT_TEMPLATE, alert);
                body = body.Replace(KNET_IP_TEMPLATE, knetIP);
                body = body.Replace(KNET_NAME_TEMPLATE, roomName);
                body = body.Replace(ALERT_DETAILS, details);
                // Severity comes from the inherited filter and is written by its enum name, so
                // SeverityType.High becomes "High".
                body = body.Replace(ALERT_SEVERITY, Severity.ToString());
                email.Body = body;
        }

       
        /// <summary>
        /// Sends through the network with explicit credentials built from login and password
        /// instead of the process's default credentials.
        /// </summary>
        private void SmtpClientSend(MailMessage email, string smtpServer, string fromAddress,string login,string password,bool enableSSL)
        {
            SmtpClient _smtp = new SmtpClient(smtpServer);

            _smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
            _smtp.UseDefaultCredentials = false;

            _smtp.EnableSsl = enableSSL;

            _smtp.Credentials = new NetworkCredential(login, password);
            // The client is disposed in finally whether Send succeeds or throws, and the exception
            // still reaches the caller.
            try
            {
                _smtp.Send(email);
            }
            finally
            {
                _smtp.Dispose();
            }
        }

          /// <summary>
          /// Only the host and network delivery are set here; credentials and SSL stay at
          /// SmtpClient's own settings.
          /// </summary>
          private void SmtpClientSend(MailMessage email, string smtpServer, string fromAddress)
        {
            SmtpClient _smtp = new SmtpClient(smtpServer);

            _smtp.DeliveryMethod = SmtpDeliveryMethod.Network;

            try
            {
                _smtp.Send(email);
            }
            finally
            {
                _smtp.Dispose();
            }
        }
    }
}
