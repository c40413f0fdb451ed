/*
 * Carries the name, postal address and phone number of the ward's authority as plain settable
 * strings.
 */
namespace Raltalin.Dto
{
    /// <summary>The ward's överförmyndare.</summary>
    public class AuthorityDto
    {
        public string Adress { get; set; }
        public string City { get; set; }
        public string Name { get; set; }
        public string PostalCode { get; set; }
        public string Phone { get; set; }
    }
}
