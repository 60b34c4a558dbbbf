namespace Solrotix.Modals.Abstractions.Interfaces;

/// <summary>
///     Represent the data a modal is shown with.
/// </summary>
public interface IModalContext
{
    /// <summary>
    ///     When true, a click on the backdrop outside the modal closes it.
    /// </summary>
    bool CloseOnClickOutside { get; }
}
