/*
 * Stores the INLogHelper passed to its constructor in a read-only field that is never reassigned
 * afterwards.
 */
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using TalvaroTestApplication.Utilities;

namespace TalvaroLocalApplication.BusinessLayer
{
    public partial class AccountsBusinessLayer : IAccountsBusinessLayer
    {
        private readonly INLogHelper _logHelper;

        public AccountsBusinessLayer(INLogHelper logHelper)
        {
            _logHelper = logHelper;
        }
    }
}
