/*
 * Looks up localized strings from resource tables embedded in the executing assembly. A culture
 * name is chosen once from app settings, can be changed later through Culture, and is passed to
 * every lookup. Most lookups take a numeric code and use its decimal text as the resource key.
 * GetEventMessage ties the lookups together: it resolves tagged tokens through the other lookups
 * and then fills a numbered format string with the results.
 */
using System;
using System.Text;
using System.Threading;
using System.Globalization;
using System.Configuration;
using System.Reflection;
using System.Resources;

namespace CynoFen
{
    public class RSResource
    {
        /// <summary>
        /// Runs before first use of the class, after the field initializer, so its value replaces
        /// the initializer's "en-US". Unlike the Culture setter, it maps only "zh" prefixes, so a
        /// setting such as "fr" is kept as written. An unknown name makes GetCultureInfo throw.
        /// </summary>
        static RSResource()
        {
            culture = ConfigurationManager.AppSettings["culture"];
            if (string.IsNullOrEmpty(culture))
            {
                culture = "en-US";
            }
            else if (culture.StartsWith("zh"))
            {
                culture = "zh-CN";
            }
            // Only the calling thread's UI culture changes. The lookups still work on other
            // threads because each one passes the culture explicitly.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(culture);
        }

        /// <summary>
        /// Shared by every lookup and read again on each call, so setting Culture takes effect at
        /// once.
        /// </summary>
        static string culture = "en-US";
        public static String Culture
        {
            get
            {
                return culture;
            }
            // Normalizes by prefix, so "zh-TW" becomes "zh-CN" and "fr-CA" becomes "fr-FR". Any
            // other non-empty name is kept as given and must be a valid culture name.
            set
            {
                culture = value;

                if (string.IsNullOrEmpty(culture))
                {
                    culture = "en-US";
                }
                else if (culture.StartsWith("zh"))
                {
                    culture = "zh-CN";
                }
                else if (culture.StartsWith("fr"))
                {
                    culture = "fr-FR";
                }
                else if (culture.StartsWith("es"))
                {
                    culture = "es-ES";
                }
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(culture);
            }
        }
        /// <summary>
        /// Creates a new ResourceManager on each call. The base name must match the name of the
        /// embedded resource.
        /// </summary>
        public static string GetErrorMessage(int errorCode)
        {
            ResourceManager manager = new ResourceManager("CynoFen.ErrorMessage", Assembly.GetExecutingAssembly());
            string ret = manager.GetString(errorCode.ToString(), CultureInfo.GetCultureInfo(culture));
            // A missing or empty entry falls back to the code's own digits, so code 1234 with no
            // entry yields "1234".
            if (ret == null || ret.Length <= 0)
            {
                ret = errorCode.ToString();
            }
            return ret;
        }

        public static string GetEventMessageFormat(int errorCode)
        {
            ResourceManager manager = new ResourceManager("CynoFen.EventMessage", Assembly.GetExecutingAssembly());
            return manager.GetString(errorCode.ToString(), CultureInfo.GetCultureInfo(culture));
        }
        /// <summary>
        /// The tokens in param fill the placeholders of the event's format, so placeholder indexes
        /// must stay below the token count. With "TaskState=3|ErrorCode=5", the format gets the
        /// TaskState text for key "3" and the error text for code 5.
        /// </summary>
        public static string GetEventMessage(int eventcode_id, string param)
        {
            string retval = "";

            if (param != null && param.Length > 0)
            {
                string[] paramArray = param.Split('|');
                // A non-numeric value after a prefix makes int.Parse throw. The empty catch then
                // ends the loop. Tokens already replaced keep their text, and the failing token
                // and any after it stay raw.
                try
                {
                    for (int i = 0; i < paramArray.Length; i++)
                    {
                        //Handle search key while is retrieved in database
                        if (paramArray[i].StartsWith("TaskPhase="))
                        {
                            string taskphase = paramArray[i].Replace("TaskPhase=", "");
                            paramArray[i] = GetTaskPhaseText(int.Parse(taskphase));
                        }
                        else if (paramArray[i].StartsWith("TaskType="))
                        {
                            string tasktype = paramArray[i].Replace("TaskType=", "");
                            paramArray[i] = GetTaskTypeText(int.Parse(tasktype));
                        }
                        else if (paramArray[i].StartsWith("TaskState="))
                        {
                            string taskstate = paramArray[i].Replace("TaskState=", "");
                            paramArray[i] = GetTaskStateText(int.Parse(taskstate));
                        }
                        else if (paramArray[i].StartsWith("AgentType="))
                        {
                            string agenttype = paramArray[i].Replace("AgentType=", "");
                            paramArray[i] = GetAgentTypeText(int.Parse(agenttype));
                        }
                        else if (paramArray[i].StartsWith("ErrorCode="))
                        {
                            string errorcode = paramArray[i].Replace("ErrorCode=", "");
                            paramArray[i] = GetErrorMessage(int.Parse(errorcode));
                        }
                    }
                }
                catch { }
                string retstring = GetEventMessageFormat(eventcode_id);
                if (retstring != null && retstring.Length > 0)
                {
                    // The string array is passed directly as the params argument, so token i fills
                    // placeholder {i}.
                    retval = String.Format(retstring, paramArray);
                }
                else
                {
                    retval = String.Format("Unformated event message {0}", eventcode_id);
                }
            }
            else
            {
                // With no parameters, the format is returned as stored, with any placeholders left
                // unfilled.
                retval = GetEventMessageFormat(eventcode_id);
            }
            // The last fallback is the event format stored under key "0". It may also be null if
            // that entry is missing.
            if (retval == null || retval.Length <= 0)
            {
                retval = GetEventMessageFormat(0);
            }
            return retval;
        }
        public static string GetErrorText()
        {
            return GetText("Error");
        }

        /// <summary>
        /// Strips spaces, slashes, backslashes and parentheses from the key, so "Save As (Copy)"
        /// looks up "SaveAsCopy". partnerID must not be null.
        /// </summary>
        public static string GetText(string name, string partnerID)
        {
            name = name.Replace(" ", "");
            name = name.Replace("\\", "");
            name = name.Replace("/", "");
            name = name.Replace("(", "");
            name = name.Replace(")", "");

            ResourceManager manager = new ResourceManager("CynoFen.Resources", Assembly.GetExecutingAssembly());
            string ret = manager.GetString(name, CultureInfo.GetCultureInfo(culture));

            // For one fixed partner ID, every occurrence of one fixed word in the found text is
            // replaced by another phrase. A missing entry stays null.
            if (ret != null && partnerID.Equals("TELVIRIX"))
                ret = ret.Replace("DraneVel", "TELVIRIX Backup");
            return ret;
        }
        /// <summary>
        /// Uses the same key cleanup as the partner overload but never rewrites the text. Returns
        /// null when the key is absent.
        /// </summary>
        public static string GetText(string name)
        {
            name = name.Replace(" ", "");
            name = name.Replace("\\", "");
            name = name.Replace("/", "");
            name = name.Replace("(", "");
            name = name.Replace(")", "");

            ResourceManager manager = new ResourceManager("CynoFen.Resources", Assembly.GetExecutingAssembly());
            return manager.GetString(name, CultureInfo.GetCultureInfo(culture));
        }
        public static string GetUserActivityText(int message_id)
        {
            ResourceManager manager = new ResourceManager("CynoFen.UserActivity", Assembly.GetExecutingAssembly());
            return manager.GetString(message_id.ToString(), CultureInfo.GetCultureInfo(culture));
        }
        public static string GetReportTypeText(int reporttype)
        {
            ResourceManager manager = new ResourceManager("CynoFen.ReportType", Assembly.GetExecutingAssembly());
            return manager.GetString(reporttype.ToString(), CultureInfo.GetCultureInfo(culture));
        }
        public static string GetReportOutputFormatText(int outputformat)
        {
            ResourceManager manager = new ResourceManager("CynoFen.ReportOutputFormat", Assembly.GetExecutingAssembly());
            return manager.GetString(outputformat.ToString(), CultureInfo.GetCultureInfo(culture));
        }
        public static string GetSeverityText(int severity_id)
        {
            ResourceManager manager = new ResourceManager("CynoFen.Severity", Assembly.GetExecutingAssembly());
            return manager.GetString(severity_id.ToString(), CultureInfo.GetCultureInfo(culture));
        }
        public static string GetSchedTypeText(int schedtype)
        {
            ResourceManager manager = new ResourceManager("CynoFen.SchedType", Assembly.GetExecutingAssembly());
            return manager.GetString(schedtype.ToString(), CultureInfo.GetCultureInfo(culture));
        }
        public static string GetTaskTypeText(int tasktype_id)
        {
            ResourceManager manager = new ResourceManager("CynoFen.TaskType", Assembly.GetExecutingAssembly());
            return manager.GetString(tasktype_id.ToString(), CultureInfo.GetCultureInfo(culture));
        }
        public static string GetAgentTypeText(int agenttype_id)
        {
            ResourceManager manager = new ResourceManager("CynoFen.AgentType", Assembly.GetExecutingAssembly());
            return manager.GetString(agenttype_id.ToString(), CultureInfo.GetCultureInfo(culture));
        }
        /// <summary>
        /// Maps a numeric priority onto three named entries: 10 or below is "High", 201 or above is
        /// "Low", and 11 through 200 inclusive is "Normal".
        /// </summary>
        public static string GetPriorityText(int priority)
        {
            ResourceManager manager = new ResourceManager("CynoFen.Priority", Assembly.GetExecutingAssembly());
            if (priority < 11)
            {
                return manager.GetString("High", CultureInfo.GetCultureInfo(culture));
            }
            else if (priority > 200)
            {
                return manager.GetString("Low", CultureInfo.GetCultureInfo(culture));
            }
            return manager.GetString("Normal", CultureInfo.GetCultureInfo(culture));
        }
        public static string GetTaskStateText(int taskstate_id)
        {
            ResourceManager manager = new ResourceManager("CynoFen.TaskState", Assembly.GetExecutingAssembly());
            return manager.GetString(taskstate_id.ToString(), CultureInfo.GetCultureInfo(culture));
        }
        /// <summary>
        /// Called by GetEventMessage for "TaskPhase=" tokens. It returns null when the phase number
        /// has no entry.
        /// </summary>
        public static string GetTaskPhaseText(int taskphase)
        {
            ResourceManager manager = new ResourceManager("CynoFen.TaskPhase", Assembly.GetExecutingAssembly());
            return manager.GetString(taskphase.ToString(), CultureInfo.GetCultureInfo(culture));
        }
    }
}
