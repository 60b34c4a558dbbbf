/*
 * Common title, message and click-outside flag shared by the loading, info and question modals.
 */
using Solrotix.Modals.Abstractions.Interfaces;

namespace Solrotix.Modals.Utility.Models
{
    public class BasicModalData : IModalContext
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public bool CloseOnClickOutside { get; set; } = false;
    }
}
