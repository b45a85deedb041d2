/*
 * Groups a user's id, login and contact fields, a security token, a role list, the current theme,
 * language and optician, and whether the licence agreement is approved, as one flat record with no
 * behaviour, so callers fill and read each property directly.
 */
using System.Collections.Generic;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    /// <summary>
    /// Carries the signed-in user's identity, security token, roles and current language and
    /// optician selection, so one call can return the whole session context.
    /// </summary>
    public class AuthenticatedUserDataModel
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string Name { get; set; }
        public string EmailAddress { get; set; }
        public string SecurityToken { get; set; }
        /// <summary>
        /// Not initialised here, so Roles stays null until a caller assigns a list.
        /// </summary>
        public IList<RoleDataModel> Roles { get; set; }
        public string CurrentApplicationTheme { get; set; }
        public int CurrentLanguageId { get; set; }
        public string CurrentLanguageCode { get; set; }
        public int CurrentOpticianId { get; set; }
        public string CurrentOpticianName { get; set; }
        public bool IsLicenseAgreementApproved { get; set; }
    }
}
