/*
 * Form model holding one required address that must pass email-format validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Valdatia.Models
{
    public class RecoveryViewModel
    {
        [Required]
        [EmailAddress]
        public string Email { get; set; }
    }
}
