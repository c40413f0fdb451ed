/*
 * Holds a beneficiary's first name, last name and person number as plain strings.
 */
namespace Raltalin.Dto
{
    public class BenificiaryDto
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PersonNo { get; set; }
    }
}
