/*
 * Fetches the pending-approval notifications for a role, its cost centres and a user from the
 * accounts business layer. It then maps the domain entities to the web model with the static
 * AutoMapper.
 */
using System.Collections.Generic;
using AutoMapper;
using TalvaroLocalApplication.BusinessLayer;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using TalvaroTestApplication.Utilities;

namespace LanroMex.Notifications
{
    /// <summary>
    /// Reads the pending-approval notifications (the header bell) for a role, its cost centres and a user.
    /// </summary>
    public class NotificationComponent
    {
        private INLogHelper _logHelper;
        private IAccountsBusinessLayer _accountsBusiness;

        /// <summary>
        /// Builds its own NLogHelper and an AccountsBusinessLayer on top of it, so every instance
        /// logs through NLog and nothing is injected.
        /// </summary>
        public NotificationComponent()
        {
            _logHelper = new NLogHelper();
            _accountsBusiness = new AccountsBusinessLayer(_logHelper);
        }

        public List<GetNotification> Getnotifications(string roleId, string ccCodes, string uid)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.GetNotification> notifications = _accountsBusiness.GetNotifications(roleId, ccCodes, uid);
            // No explicit map is declared, so this depends on AutoMapperConfig having enabled maps
            // for missing types; properties are matched by name.
            return Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.GetNotification>, List<GetNotification>>(notifications);
        }
    }
}
