/*
 * Adds the caption shown on an info modal's single button.
 */
namespace Solrotix.Modals.Utility.Models
{
    public class InfoModalData: BasicModalData
    {
        public string ValidationButton { get; set; }
    }
}
