/*
 * Starts a Windows Forms console for a data agent. It reads key=value lines from a properties file
 * into shared static settings and picks the resource culture from the locale. It then builds an
 * RX_dataagent from those settings and runs the main form. Main calls LoadDataAgentProperty before
 * it creates the form, so the settings are in place first. If loading fails, an error box is shown
 * and dataagent stays null.
 */
using System;
using System.Windows.Forms;
using RSWinXml;
using System.IO;
using CynoFen;

namespace DorvoRix
{
	static class Program
	{
		/// <summary>
		/// Sent to the data agent as P_user_id. No key in the properties file changes it.
		/// </summary>
		internal static string user_id = "FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF";
		internal static string locale = "en-US";
		internal static string PartnerID = "DraneVel";

		internal static RX_dataagent dataagent = null;

		internal static string dataagent_id = "";
		internal static string dataagent_hostname = "localhost";
		internal static int dataagent_port = 9091;
		internal static string dataagent_version = null;

		internal static string originallocalbackupfolder = "";

		internal static bool isAmazonS3enabled = true;
		internal static bool isWindowsAzureenabled = true;
		internal static bool isAliYunenabled = true;
		internal static bool isFTPServerenabled = true;

		internal static int localbackupversions = 2;
		internal static int remotebackupversions = 2;

		static internal string workingfolder = "";

		#region -条件函数 -
		internal static string getUserID()
		{
			return user_id;
		}

		internal static string getCloudHostName()
		{
			return dataagent_hostname;
		}

		internal static Int32 getCloudPort()
		{
			return dataagent_port;
		}
		#endregion

		internal static void LoadDataAgentProperty()
		{
			if(string.IsNullOrEmpty(workingfolder))
			{
				// The default path points to a conf folder beside the startup folder.
				workingfolder = Application.StartupPath + "\\..\\conf\\dataagent.properties";
			}

			// The default uses the startup drive, so a startup path of "C:\App\bin" gives
			// "C:\iDataStreamsLocalBackups".
			originallocalbackupfolder = Application.StartupPath.Substring(0, 2) + "\\iDataStreamsLocalBackups";
			try
			{
				String[] lines = File.ReadAllLines(workingfolder);
				// Every line is tested against every key prefix, and matching is case-sensitive.
				// If a key repeats, the later line wins.
				for (int i = 0; i < lines.Length; i++)
				{
					if(lines[i].StartsWith("locale="))
					{
						locale = lines[i].Replace("locale=", "");
					}
					if(lines[i].StartsWith("id="))
					{
						dataagent_id = lines[i].Replace("id=", "");
					}
					if(lines[i].StartsWith("version="))
					{
						dataagent_version = lines[i].Replace("version=", "");
					}
					if (lines[i].StartsWith("port="))
					{
						// int.Parse throws on a non-numeric port, which aborts the whole load
						// through the catch. The version counts below use TryParse instead and
						// keep their defaults.
						dataagent_port = int.Parse(lines[i].Replace("port=", ""));
					}
					if (lines[i].StartsWith("localbackupfolder="))
					{
						originallocalbackupfolder = lines[i].Replace("localbackupfolder=", "");
						// Undoes the file's escaping, so "D\:\\Backups" becomes "D:\Backups".
						originallocalbackupfolder = originallocalbackupfolder.Replace("\\:", ":").Replace("\\\\", "\\");
					}
					if (lines[i].StartsWith("amazons3enabled="))
					{
						// The flag is true only when the trimmed value is exactly "1". Any other
						// value, such as "true", clears it.
						isAmazonS3enabled = lines[i].Replace("amazons3enabled=", "").Trim().Equals("1");
					}
					if (lines[i].StartsWith("windowsazureenabled="))
					{
						isWindowsAzureenabled = lines[i].Replace("windowsazureenabled=", "").Trim().Equals("1");
					}
					if (lines[i].StartsWith("aliyunenabled="))
					{
						isAliYunenabled = lines[i].Replace("aliyunenabled=", "").Trim().Equals("1");
					}
					if (lines[i].StartsWith("ftpserverenabled="))
					{
						isFTPServerenabled = lines[i].Replace("ftpserverenabled=", "").Trim().Equals("1");
					}
					if (lines[i].StartsWith("localbackupversions="))
					{
						string verionnumber = lines[i].Replace("localbackupversions=", "").Trim();
						if (int.TryParse(verionnumber, out int versions))
							localbackupversions = versions;
					}
					if (lines[i].StartsWith("remotebackupversions="))
					{
						string verionnumber = lines[i].Replace("remotebackupversions=", "").Trim();
						if (int.TryParse(verionnumber, out int versions))
							remotebackupversions = versions;
					}
				}
			}
			catch(Exception)
			{
				// Settings read before the failing line are kept. Returning here skips setting the
				// culture and creating dataagent.
				MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(BelriVan.RSC_errorcode.dataagent_fail_to_load_client_config),
					RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (string.IsNullOrEmpty(locale))
				locale = "en-US";
#region aliyun support
			// The locale overrides any aliyunenabled value from the file, so "zh-CN" enables it
			// and "en-US" disables it.
			if (locale.StartsWith("zh"))
			{
				isAliYunenabled = true;
			}
			else
			{
				isAliYunenabled = false;
			}
#endregion
			// Set only after the locale is final, so resource text uses the resolved culture.
			RSResource.Culture = locale;

			dataagent = new RX_dataagent();
			dataagent.P_hostname = dataagent_hostname;
			dataagent.P_id = dataagent_id;
			dataagent.P_port = dataagent_port;
			dataagent.P_user_id = user_id;
		}

		/// <summary>
		/// 应用程序的主入口点。
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			LoadDataAgentProperty();
			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
			RSDataAgentConsoleMain consoleform = new RSDataAgentConsoleMain();
			try
			{
				// Errors from loading the form's config or escaping Run are all reported with the
				// same config-load message.
				consoleform.LoadDataAgentConfig();
				Application.Run(consoleform);
			}
			catch(Exception)
			{
				MessageBox.Show(RSResource.GetErrorText() + ": " + RSResource.GetErrorMessage(BelriVan.RSC_errorcode.dataagent_fail_to_load_client_config),
					RSResource.GetText("iDataStreams Backup"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			Application.Exit();
		}
		private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			// Answering Yes exits the application; answering No lets it keep running.
			if (DialogResult.No == MessageBox.Show(e.Exception.Message, RSResource.GetText("iDataStreams Backup"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question))
			{
				return;
			}
			Application.Exit();
		}
	}
}
