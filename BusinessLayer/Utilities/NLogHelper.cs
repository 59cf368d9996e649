/*
 * Defines the exception-logging contract and an NLog implementation of it, plus a constant of a UI
 * name. The implementation writes each exception at Error level through one static logger that
 * every instance shares.
 */
using System;
using NLog;

namespace TalvaroTestApplication.Utilities
{
    public interface INLogHelper
    {
        void LogException(string application, string userName, string source, Exception ex, string roleId, string method);
    }

    /// <summary>
    /// Writes exceptions through NLog (targets in NLog.config beside Web.config).
    /// </summary>
    public class NLogHelper : INLogHelper
    {
        private static readonly Logger _logger = LogManager.GetLogger("LanroMex");

        public void LogException(string application, string userName, string source, Exception ex, string roleId, string method)
        {
            // The placeholders do not follow the parameter order: source is printed before
            // userName, e.g. "App | Save | user1 | role 3 | Post".
            _logger.Error(ex, "{0} | {1} | {2} | role {3} | {4}", application, source, userName, roleId, method);
        }
    }

    public static class UserMessages
    {
        public const string TalvaroUI = "TalvaroUI";
    }
}
