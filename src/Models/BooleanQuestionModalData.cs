/*
 * Adds the two button captions; the TrueButton caption's button yields true.
 */
namespace Solrotix.Modals.Utility.Models
{
    public class BooleanQuestionModalData : BasicModalData
    {
        public string TrueButton { get; set; }

        public string FalseButton { get; set; }
    }
}
