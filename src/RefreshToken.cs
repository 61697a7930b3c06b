using System.ComponentModel.DataAnnotations;

namespace Dallanix.Data
{
    /// <summary>
    /// An OAuth refresh token row (see OAuthClient).
    /// </summary>
    public class RefreshToken
    {
        [Key]
        [StringLength(255)]
        public string Id { get; set; }
    }
}
