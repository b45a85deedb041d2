/*
 * Describes a user account with its distributor, name and email, a deactivation flag and
 * login-attempt tracking.
 */
using System;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    public class UserDataModel
    {
        /// <summary>
        /// Distributor is not virtual, unlike the reference properties in ProposalDataModel.
        /// </summary>
        public DistributorDataModel Distributor { get; set; }

        public int Id { get; set; }
        public string UserName { get; set; }
        public string Name { get; set; }
        public string EmailAddress { get; set; }
        public bool IsDeactivated { get; set; }
        public int FailedLoginAttempts { get; set; }
        /// <summary>
        /// LastLoginAttemptOn is nullable, while FailedLoginAttempts is a plain int that defaults
        /// to 0.
        /// </summary>
        public DateTime? LastLoginAttemptOn { get; set; }
    }
}
