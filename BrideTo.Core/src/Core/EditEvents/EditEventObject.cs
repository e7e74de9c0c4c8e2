/*
 * Keeps a list of edit-event subscriptions and runs the matching ones when an edit stage is
 * reported. SubscribeEditEvent adds a subscription or removes one matching entry. Each Run method
 * filters the list by event type, keeps the object name in EditEventsObjectName while its handlers
 * run, and calls each handler through apl, blocking until it finishes. Function handlers get the
 * name as a character argument, while statement handlers run as text. The apl field must be set
 * before a Run method reaches a matching subscription.
 */
namespace BrideTo.Core.EditEvents;

using System;
using System.Collections.Generic;
using System.Linq;
using BrideTo.Data;

public class EditEventObject
{
    /// <summary>
    /// Interpreter that every Run method uses to call or execute handler text.
    /// </summary>
    public Apl apl;
    
    public List<EditEventSubscription> EditEventsSubscriptionList = new();

    /// <summary>
    /// Holds the object name only while a Run method's handlers are running, and is empty
    /// otherwise.
    /// </summary>
    public string EditEventsObjectName = "";
    
    public int[] EditEventsObjectTypes = new int[] {};

    public void SubscribeEditEvent(EditEventSubscription.EditEventTypes editEventType, string EhText, EditEventSubscription.EditEventHandlerTypes EhType, bool subscribe = true)
    {
        // Adding never checks for duplicates, so subscribing the same handler twice makes it run
        // twice.
        if (subscribe)
            EditEventsSubscriptionList.Add(
                new EditEventSubscription(EhText, editEventType, EhType)
                );

        else
        {
            // Removal rebuilds the list: walking from the end, only the last entry matching type,
            // text and handler kind is dropped. Because sl receives the survivors back to front,
            // the rebuilt list holds them in reverse order. If nothing matches, the list is still
            // replaced by this reversed copy.
            List<EditEventSubscription> sl = new();
            bool fnd = false;
            for (int i = EditEventsSubscriptionList.Count - 1; i >= 0; i--)
            {
                EditEventSubscription sbscrptn = EditEventsSubscriptionList[i];
                if (!fnd &&
                     sbscrptn.EditEventType == editEventType &&
                     sbscrptn.EhText.Equals(EhText, StringComparison.InvariantCulture) &&
                     sbscrptn.EhType == EhType) fnd = true;
                else
                    sl.Add(sbscrptn);
            }

            EditEventsSubscriptionList = sl;
        }
    }

    public void RunEditStartedEventHandlers(string objName)
    {
        EditEventsObjectName = objName;
        // The filter runs lazily over the live list. A handler that subscribes through this object
        // during the loop makes the List enumerator throw, while unsubscribing swaps in a new list
        // and the loop continues over the old one.
        foreach (EditEventSubscription subscription in EditEventsSubscriptionList.Where(e => e.EditEventType == EditEventSubscription.EditEventTypes.EditStarted))
        {
            // Dispatch goes by the first letter of the enum name: Function starts with F and is
            // called with the name as argument, while Statement is executed. Wait makes handlers
            // run one at a time in list order.
            if (subscription.EhType.ToString().Substring(0, 1).Equals("F", StringComparison.OrdinalIgnoreCase))
                apl.CallAsync(subscription.EhText, null, Aval.MakeChars(objName), Who.Session, si => $">[⎕EditEvents: ObjectName: {ObjectNameOrNA(objName)};EditStarted]").Wait();
            else
                apl.ExecAsync(subscription.EhText, Who.Session, Guid.NewGuid(), ExStepFlags.None, si => $">[⎕EditEvents: ObjectName: {ObjectNameOrNA(objName)};EditStarted]").Wait();
        }
        // Clears the name after the last handler returns, so every handler sees it.
        EditEventsObjectName = "";
    }

    public void RunEditSavedEventHandlers(string objName)
    {
        EditEventsObjectName = objName;
        foreach (EditEventSubscription subscription in EditEventsSubscriptionList.Where(e => e.EditEventType == EditEventSubscription.EditEventTypes.EditSaved))
        {
            if (subscription.EhType.ToString().Substring(0, 1).Equals("F", StringComparison.OrdinalIgnoreCase))
                apl.CallAsync(subscription.EhText, null, Aval.MakeChars(objName), Who.Session, si => $">[⎕EditEvents: ObjectName: {ObjectNameOrNA(objName)};EditSaved]").Wait();
            else
                apl.ExecAsync(subscription.EhText, Who.Session, Guid.NewGuid(), ExStepFlags.None, si => $">[⎕EditEvents:{ObjectNameOrNA(objName)};EditSaved]").Wait();
        }
        EditEventsObjectName = "";
    }

    public void RunEditEndedEventHandlers(string objName)
    {
        EditEventsObjectName = objName;
        foreach (EditEventSubscription subscription in EditEventsSubscriptionList.Where(e => e.EditEventType == EditEventSubscription.EditEventTypes.EditEnded))
        {
            if (subscription.EhType.ToString().Substring(0, 1).Equals("F", StringComparison.OrdinalIgnoreCase))
                apl.CallAsync(subscription.EhText, null, Aval.MakeChars(objName), Who.Session, si => $">[⎕EditEvents: ObjectName: {ObjectNameOrNA(objName)};EditEnded]").Wait();
            else
                apl.ExecAsync(subscription.EhText, Who.Session, Guid.NewGuid(), ExStepFlags.None, si => $">[⎕EditEvents: ObjectName: {ObjectNameOrNA(objName)};EditEnded]").Wait();
        }
        EditEventsObjectName = "";
    }

    public void RunObjectNameSelectedEventHandlers(string objName)
    {
        EditEventsObjectName = objName;
        foreach (EditEventSubscription subscription in EditEventsSubscriptionList.Where(e => e.EditEventType == EditEventSubscription.EditEventTypes.ObjectNameSelected))
        {
            if (subscription.EhType.ToString().Substring(0, 1).Equals("F", StringComparison.OrdinalIgnoreCase))
                apl.CallAsync(subscription.EhText, null, Aval.MakeChars(objName), Who.Session, si => $">[⎕EditEvents: ObjectName: {ObjectNameOrNA(objName)};ObjectNameSelected]").Wait();
            else
                apl.ExecAsync(subscription.EhText, Who.Session, Guid.NewGuid(), ExStepFlags.None, si => $">[⎕EditEvents: ObjectName: {ObjectNameOrNA(objName)};ObjectNameSelected]").Wait();
        }
        EditEventsObjectName = "";
    }

    public void RunPreviewObjectNameSelectionEventHandlers(string reservedArg)
    {
        // Clears the stored name first and leaves it empty afterwards; handlers receive
        // reservedArg instead of an object name.
        EditEventsObjectName = "";
        foreach (
            EditEventSubscription subscription in
            EditEventsSubscriptionList.Where(e => e.EditEventType == EditEventSubscription.EditEventTypes.PreviewObjectNameSelection))
        {
            if (subscription.EhType.ToString().Substring(0, 1).Equals("F", StringComparison.OrdinalIgnoreCase))
                apl.CallAsync(subscription.EhText, null, Aval.MakeChars(reservedArg), Who.Session, si => $">[⎕EditEvents;PreviewObjectNameSelection]").Wait();
            else
                apl.ExecAsync(subscription.EhText, Who.Session, Guid.NewGuid(), ExStepFlags.None, si => $">[⎕EditEvents;PreviewObjectNameSelection]").Wait();
        }
    }

    /// <summary>
    /// Keeps trace labels readable: null or "" yields "N/A", and "Foo" stays "Foo".
    /// </summary>
    private string ObjectNameOrNA(string objName) => string.IsNullOrEmpty(objName) ? "N/A" : objName;
}

/// <summary>
/// One handler binding: the handler text, the edit stage that triggers it, and how it is run.
/// </summary>
public class EditEventSubscription
{
    public EditEventSubscription(string _EhText, EditEventTypes _EditEventType, EditEventHandlerTypes _EhType)
    {
        this.EhText = _EhText;
        this.EditEventType = _EditEventType;
        this.EhType = _EhType;
    }

    public enum EditEventTypes
    {
        EditEnded,
        EditSaved,
        EditStarted,
        ObjectNameSelected,
        PreviewObjectNameSelection
    }

    /// <summary>
    /// The Run methods pick call versus execute from the first letter of these names, so renaming a
    /// member can change dispatch.
    /// </summary>
    public enum EditEventHandlerTypes
    {
        Function,
        Statement
    }

    public string EhText { get; set; }

    public EditEventTypes EditEventType { get; set; }

    public EditEventHandlerTypes EhType { get; set; }
}
