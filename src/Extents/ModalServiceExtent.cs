/*
 * Extension methods build a data object from plain arguments and pass it to the modal service;
 * ShowLoading returns the modal itself, while the other two return the awaited bool answer.
 */
using Solrotix.Modals.Abstractions.Interfaces;
using Solrotix.Modals.Utility.Models;

namespace Solrotix.Modals.Utility.Extents;

public static class ModalServiceExtent
{
    public static async Task<LoadingModal> ShowLoading(this IModalService service, string title = "Loading...", string message = "")
    {
        // The caller keeps the returned LoadingModal to change its text later through
        // UpdateMessage; it gives no result.
        var data = new BasicModalData() { Title = title, Message = message, CloseOnClickOutside = false };

        return await service.ShowModal<LoadingModal, BasicModalData>(data);
    }

    public static async Task<bool> ShowInfo(this IModalService service, string title, string message, string validationButton = "OK")
    {
        var data = new InfoModalData() { Title = title, Message = message, ValidationButton = validationButton, CloseOnClickOutside = false };

        return await service.ShowModalAndAwaitResult<InfoModal, bool, InfoModalData>(data);
    }

    public static async Task<bool> ShowBooleanQuestion(this IModalService service, string title, string question, string trueButton = "Yes", string falseButton = "No")
    {
        var data = new BooleanQuestionModalData() { Title = title, Message = question, TrueButton = trueButton, FalseButton = falseButton, CloseOnClickOutside = false };

        // The bool is BooleanQuestionModal's Result: true from the TrueButton caption's button,
        // false from the other.
        return await service.ShowModalAndAwaitResult<BooleanQuestionModal, bool, BooleanQuestionModalData>(data);
    }
}
