/*
 * Carries a signed-in user's identity, contact name and email, token, membership renewal date and
 * role names.
 */
using System;
using System.Collections.Generic;

namespace ShowManager.Blazor.Contracts
{
    public class User
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Nullable, so a user may have no judge ID at all.
        /// </summary>
        public int? JudgeID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string UserToken { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime MembershipRenewalDate { get; set; }
        public List<string> Roles { get; set; }
    }

}
