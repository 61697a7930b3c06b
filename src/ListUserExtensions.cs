using Core;
using Core.Util;
using System;

namespace Dallanix.Data
{
    public static class ListUserExtensions
    {
        /// <summary>
        /// The serialized JSON is then escaped for JavaScript, so it can be placed inside a script
        /// string.
        /// </summary>
        public static string ToTokenInputJsonString(this User user)
        {
            return JSEncode.EncodeJsString(CustomJavaScriptSerializer.Serialize(user.ToTokenInputJson()));
        }

        /// <summary>
        /// A null or empty last name gives the first name alone, with no trailing space.
        /// </summary>
        public static Object ToTokenInputJson(this User user)
        {
            return new
            {
                id = user.Id,
                name = !String.IsNullOrEmpty(user.Lastname) ? user.Firstname + " " + user.Lastname : user.Firstname,
                email = user.Email,
                mobile = user.Mobile,
                referralCode = user.ReferralCode
            };
        }
    }
}
