/*
 * Bridges blocking dialog requests from the measuring side to a GUI that answers later. Each
 * request method builds a response object with its own DialogCallback, registers it in the shared
 * list under _LockList, raises StateChanged with a server event carrying the response ID, and then
 * waits on the response. Answers come back by ID through FindResponseWithIdAndSetResult, for all
 * touch-waiting responses at once through FindAllResponsesWhichAwaitsTouchAndClose, from the
 * machine keypad through HandleControlPanelInput, or through AbortAll. These methods unregister
 * settled entries, so a later lookup of the same ID finds nothing. A StateChanged subscriber must
 * be attached before any request is made.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public static class CZGuiEventResponseHelper
    {
        /// <summary>
        /// Registry of requests still waiting for a GUI answer. Every request method adds its
        /// response here before firing its event. An entry leaves when it is answered with anything
        /// other than DialogIsOpened, closed by a probe hit or keypad input, or aborted. The
        /// methods that change it do so inside lock (_LockList).
        /// </summary>
        private static List<CZGUIEventResponse> _CurrentCZGUIEventResponses = new List<CZGUIEventResponse>();
        private static object _LockList = new object();

        public static void Initialize()
        {
        }

        private static Object _Locker = new Object();

        // Signaling object.
        private static ManualResetEvent _ResultReady = new ManualResetEvent(false);

        /// <summary>
        /// Signature of StateChanged. The sender is the CZGUIEventResponse the event belongs to,
        /// and args is the server event to deliver to the GUI.
        /// </summary>
        public delegate void StateChangedEventHandler(object sender, ServerEventCZGUI args);


        /// <summary>
        ///  Waits for gui reaction and returns the result
        /// </summary>
        public static CZGUIEventResponse CreateAndAddResponse(string instruction, InfoValue[] instructionAdditionalValues,
            string text, InfoValue[] textAdditionalValues, List<CZDialogResult> possibleAnswers, string questionText = null)
        {
            var response = new CZGUIEventResponse(new DialogCallback(), possibleAnswers);
            // The response is registered before the event fires. An answer can then be found by ID
            // even if it arrives while StateChanged is still running or before WaitForResponse
            // starts. If the event fired first, a fast answer would miss the entry and get null
            // back.
            lock (_LockList)
            {
                _CurrentCZGUIEventResponses.Add(response);
            }
            // Passing false selects the awaitsTouch constructor overload, so this dialog is sent
            // with CZGUIIcons.None.
            var serverEvent = new ServerEventCZGUIShowDialog(response.ID, instruction, instructionAdditionalValues,
                text, textAdditionalValues, possibleAnswers, false, questionText);


            FireStateChanged(response, serverEvent);

            // The caller's thread stays here until the GUI reacts. Afterwards the caller reads the
            // outcome from the returned response.
            response.WaitForResponse(serverEvent);
            return response;
        }

        /// <summary>
        /// Same flow as CreateAndAddResponse, but the response is a CZGUIEventResponseTouch.
        /// FindAllResponsesWhichAwaitsTouchAndClose settles such responses with
        /// CZDialogResult.Probing and the probe position when a probe hit arrives.
        /// </summary>
        public static CZGUIEventResponseTouch CreateAndAddResponseAwaitingTouch(string instruction,
            InfoValue[] instructionAdditionalValues, string text, InfoValue[] textAdditionalValues, List<CZDialogResult> possibleAnswers,
            CZGUIIcons icon, string questionText = null)
        {
            var response = new CZGUIEventResponseTouch(new DialogCallback(), possibleAnswers);
            lock (_LockList)
            {
                _CurrentCZGUIEventResponses.Add(response);
            }
            var serverEvent = new ServerEventCZGUIShowDialog(response.ID, instruction, instructionAdditionalValues,
                text, textAdditionalValues, possibleAnswers, icon, questionText);

            FireStateChanged(response, serverEvent);

            response.WaitForResponse(serverEvent);
            return response;
        }

        /// <summary>
        /// Touch-waiting variant that shows a probe dialog with caption, instruction and image
        /// instead of a message dialog. A probe hit closes it the same way.
        /// </summary>
        public static CZGUIEventResponseTouch CreateAndAddResponseAwaitingTouchWithImage(string caption, string instruction, 
            string image, List<CZDialogResult> possibleAnswers)
        {
            var response = new CZGUIEventResponseTouch(new DialogCallback(), possibleAnswers);
            lock (_LockList)
            {
                _CurrentCZGUIEventResponses.Add(response);
            }
            var serverEvent = new ServerEventCZGUIShowProbeDialog(response.ID, caption, instruction, image);

            FireStateChanged(response, serverEvent);

            response.WaitForResponse(serverEvent);
            return response;
        }

        /// <summary>
        /// Shows the tool-mount prompt, whose response is built without an answer list.
        /// SetResultToCurrentlyActiveResponses still settles it with whatever the keypad sends: OK
        /// for Done and Cancel for F4.
        /// </summary>
        public static CZGUIEventResponseToolMounted CreateAndAddResponseAwaitingToolMount()
        {
            var response = new CZGUIEventResponseToolMounted(new DialogCallback());
            lock (_LockList)
            {
                _CurrentCZGUIEventResponses.Add(response);
            }
            var serverEvent = new ServerEventCZGUIShowToolMount(response.ID);

            FireStateChanged(response, serverEvent);

            response.WaitForResponse(serverEvent);
            return response;
        }

        /// <summary>
        /// Shows the connection error dialog. Unlike the tool prompts, keypad input settles it only
        /// if the keypad result is among its response's PossibleAnswers.
        /// </summary>
        public static CZGUIEventResponseConnectionErrorDialog CreateAndAddResponseShowConnectionErrorDialog()
        {
            var response = new CZGUIEventResponseConnectionErrorDialog(new DialogCallback());
            lock (_LockList)
            {
                _CurrentCZGUIEventResponses.Add(response);
            }
            var serverEvent = new ServerEventCZGUIShowConnectionErrorDialog(response.ID);

            FireStateChanged(response, serverEvent);

            response.WaitForResponse(serverEvent);
            return response;
        }

        /// <summary>
        /// Tool-unmount counterpart of CreateAndAddResponseAwaitingToolMount, with the same keypad
        /// handling.
        /// </summary>
        public static CZGUIEventResponseToolUnmounted CreateAndAddResponseAwaitingToolUnmountWithTimeout()
        {
            var response = new CZGUIEventResponseToolUnmounted(new DialogCallback());
            lock (_LockList)
            {
                _CurrentCZGUIEventResponses.Add(response);
            }
            var serverEvent = new ServerEventCZGUIShowToolUnmountWithTimeout(response.ID);

            FireStateChanged(response, serverEvent);

            response.WaitForResponse(serverEvent);
            return response;
        }

        public static CZGUIEventResponse CreateAndAddResponse(string instruction, InfoValue[] instructionAdditionalValues, string text, 
            InfoValue[] textAdditionalValues, List<CZDialogResult> possibleAnswers, CZGUIIcons icon, string questionText = null, string[] details = null)
        {
            var response = new CZGUIEventResponse(new DialogCallback(), possibleAnswers);
            lock (_LockList)
            {
                _CurrentCZGUIEventResponses.Add(response);
            }

            ServerEventCZGUIShowDialog serverEvent;
            // A non-null details array picks the full constructor, so the GUI also gets a Details
            // property. Otherwise the icon constructor is used and no details are sent.
            if (details!=null)
            {
                serverEvent = new ServerEventCZGUIShowDialog(response.ID, instruction, instructionAdditionalValues, 
                    text, textAdditionalValues, possibleAnswers, icon, false, questionText, details);
            }
            else
            {
                serverEvent = new ServerEventCZGUIShowDialog(response.ID, instruction, instructionAdditionalValues, 
                    text, textAdditionalValues, possibleAnswers, icon, questionText);
            }
            

            FireStateChanged(response, serverEvent);

            response.WaitForResponse(serverEvent);
            return response;
        }

        /// <summary>
        /// Forwards with details set to null, which takes the plain icon branch of the overload
        /// above.
        /// </summary>
        public static CZGUIEventResponse CreateAndAddResponse(string instruction, InfoValue[] instructionAdditionalValues, string text,
            InfoValue[] textAdditionalValues, List<CZDialogResult> possibleAnswers, CZGUIIcons icon, string questionText=null)
        {
            return CreateAndAddResponse(instruction, instructionAdditionalValues, text, textAdditionalValues, possibleAnswers, icon, questionText, null);
        }

        
        /// <summary>
        /// Shows an editor next step identified by key, with a caption. Its touch response lets a
        /// probe hit settle it like the other touch dialogs.
        /// </summary>
        public static CZGUIEventResponseTouch ActionBarNextStepWithTouch(string key, string caption, InfoValue[] captionAdditionalValues, string instruction, InfoValue[] instructionAdditionalValues,
            string text, InfoValue[] textAdditionalValues, List<CZDialogResult> possibleAnswers)
        {
            var response = new CZGUIEventResponseTouch(new DialogCallback(), possibleAnswers);
            lock (_LockList)
            {
                _CurrentCZGUIEventResponses.Add(response);
            }
            var serverEvent = new ServerEventCZGUIEditorNextStep(key, response.ID, caption, captionAdditionalValues, instruction, instructionAdditionalValues, text, textAdditionalValues, possibleAnswers);

            FireStateChanged(response, serverEvent);

            response.WaitForResponse(serverEvent);
            return response;
        }

        /// <summary>
        /// Sends the same event as ActionBarNextStepWithTouch but with a plain response, which
        /// FindAllResponsesWhichAwaitsTouchAndClose leaves alone.
        /// </summary>
        public static CZGUIEventResponse ActionBarNextStep(string key, string caption, InfoValue[] captionAdditionalValues, string instruction, InfoValue[] instructionAdditionalValues,
            string text, InfoValue[] textAdditionalValues, List<CZDialogResult> possibleAnswers)
        {
            var response = new CZGUIEventResponse(new DialogCallback(), possibleAnswers);
            lock (_LockList)
            {
                _CurrentCZGUIEventResponses.Add(response);
            }
            var serverEvent = new ServerEventCZGUIEditorNextStep(key, response.ID, caption, captionAdditionalValues, instruction, instructionAdditionalValues, text, textAdditionalValues, possibleAnswers);

            FireStateChanged(response, serverEvent);

            response.WaitForResponse(serverEvent);
            return response;
        }

        /// <summary>
        /// Waits for gui reaction and returns the result
        /// </summary>
        public static CZGUIEventResponse CreateAndAddResponseInputBox(string instruction, InfoValue[] instructionAdditionalValues,
            string text, InfoValue[] textAdditionalValues, List<CZDialogResult> possibleAnswers, CZGUIIcons icon, ref string resultvalue, string questionText = null)
        {
            var response = new CZGUIEventResponse(new DialogCallback(), possibleAnswers);
            lock (_LockList)
            {
                _CurrentCZGUIEventResponses.Add(response);
            }
            var serverEvent = new ServerEventCZGUIShowInputBox(response.ID, instruction, instructionAdditionalValues,
                text, textAdditionalValues, possibleAnswers, questionText);

            FireStateChanged(response, serverEvent);

            response.WaitForResponse(serverEvent);
            // The typed text comes back in the response's client information under StringResult.
            // When that key is absent, the ref argument keeps the value the caller passed in, so a
            // caller's default text survives a reply without text.
            Hashtable result = response.AdditionalInformationsFromClient;
            if(result.Keys.Count>0 && result.ContainsKey("StringResult"))
            {
                resultvalue = (result["StringResult"] as PropertyStringValue).StringValue;
            }
            return response;
        }

        /// <summary>
        /// Tool picker with a fixed OK and Cancel answer set, so keypad Done or F4 can also settle
        /// it. The chosen tool name is copied to resultValue the same way as the input box text.
        /// </summary>
        public static CZGUIEventResponse CreateAndAddResponseToolSelection(List<string> tools, ref string resultValue)
        {
            var response = new CZGUIEventResponse(new DialogCallback(), new List<CZDialogResult>() { CZDialogResult.OK, CZDialogResult.Cancel });
            lock (_LockList)
            {
                _CurrentCZGUIEventResponses.Add(response);
            }
            var serverEvent = new ServerEventCZGUIToolSelection(response.ID, tools);

            FireStateChanged(response, serverEvent);

            response.WaitForResponse(serverEvent);
            Hashtable result = response.AdditionalInformationsFromClient;
            if (result.Keys.Count > 0 && result.ContainsKey("StringResult"))
            {
                resultValue = (result["StringResult"] as PropertyStringValue).StringValue;
            }

            return response;
        }


        /// <summary>
        /// Settles each touch-waiting response with CZDialogResult.Probing and the probe position.
        /// It then tells the GUI to close that dialog, using a fresh event GUID and passing the
        /// position along.
        /// </summary>
        public static void FindAllResponsesWhichAwaitsTouchAndClose(CMMMeasPoint probingPosition)
        {
            lock (_LockList)
            {
                if (_CurrentCZGUIEventResponses != null && _CurrentCZGUIEventResponses.Count > 0)
                {
                    List<Guid> guidsToDelete = new List<Guid>();

                    for (int contentpos = 0; contentpos < _CurrentCZGUIEventResponses.Count; contentpos++)
                    {
                        CZGUIEventResponse responseResult = _CurrentCZGUIEventResponses[contentpos];
                        if (responseResult is CZGUIEventResponseTouch)
                        {
                            guidsToDelete.Add(responseResult.ID);
                            // FindResponseWithIdAndSetResult also removes the entry from the list
                            // being walked; the nested lock does not block because Monitor locks
                            // are re-entrant. With [touch A, plain B], A is removed at index 0,
                            // contentpos drops to -1, and the loop's increment brings it back to
                            // 0, which now holds B.
                            FindResponseWithIdAndSetResult(responseResult.ID, CZDialogResult.Probing, probingPosition, null);
                            contentpos--; // refresh correct position after removing list item

                            FireStateChanged(responseResult, new ServerEventCZGUICloseDialog(Guid.NewGuid(), responseResult.ID, probingPosition));
                        }
                    }
                    _CurrentCZGUIEventResponses.RemoveAll(item => guidsToDelete.Contains(item.ID));
                }
            }
        }

        /// <summary>
        /// Delivers one GUI answer by response ID. It returns null when the ID is no longer
        /// registered, for example after an earlier answer, a keypad close or AbortAll. For touch
        /// responses the probe position is stored before the result.
        /// </summary>
        public static CZGUIEventResponse FindResponseWithIdAndSetResult(Guid id, CZDialogResult result, CMMMeasPoint probingPosition, Hashtable furtherInformations)
        {
            CZGUIEventResponse response = null;
            lock (_LockList)
            {
                response = _CurrentCZGUIEventResponses.Find(r => r.ID.Equals(id));
                if (response != null)
                {
                    if (response is CZGUIEventResponseTouch)
                    {
                        (response as CZGUIEventResponseTouch).SetLastProbingPosition(probingPosition);
                    }
                    response.SetResult(furtherInformations);
                    // The dialog result is set last: it wakes the waiting thread, which then
                    // reads the probing position and the extra information stored above.
                    response.SetDialogResult(result);
                    // An opened dialog stays registered until the user's answer arrives.
                    if (result != CZDialogResult.DialogIsOpened)
                        _CurrentCZGUIEventResponses.Remove(response);
                }
            }
            return response;
        }

        /// <summary>
        /// Config chooser with caller-given answers. The chosen entry comes back in answer through
        /// StringResult and is left unchanged when that key is missing.
        /// </summary>
        public static CZGUIEventResponse CreateAndAddResponseShowAvailableConfigs(string caption, List<CZDialogResult> possibleAnswers, string instruction, ref string answer)
        {
            var response = new CZGUIEventResponse(new DialogCallback(), possibleAnswers);
            lock (_LockList)
            {
                _CurrentCZGUIEventResponses.Add(response);
            }
            var serverEvent = new ServerEventCZGUIShowAvailableConfigs(response.ID, caption, instruction , possibleAnswers);

            FireStateChanged(response, serverEvent);

            response.WaitForResponse(serverEvent);
            Hashtable result = response.AdditionalInformationsFromClient;
            if (result.Keys.Count > 0 && result.ContainsKey("StringResult"))
            {
                answer = (result["StringResult"] as PropertyStringValue).StringValue;
            }

            return response;
        }

        /// <summary>
        /// Selection list with fixed OK and Cancel answers, handled like the tool picker.
        /// </summary>
        public static CZGUIEventResponse CreateAndAddResponseShowSelectionList(List<string> possibleSelection, ref string resultValue)
        {
            var response = new CZGUIEventResponse(new DialogCallback(), new List<CZDialogResult>() { CZDialogResult.OK, CZDialogResult.Cancel });
            lock (_LockList)
            {
                _CurrentCZGUIEventResponses.Add(response);
            }
            var serverEvent = new ServerEventCZGUIShowSelectionList(response.ID, possibleSelection);

            FireStateChanged(response, serverEvent);

            response.WaitForResponse(serverEvent);
            Hashtable result = response.AdditionalInformationsFromClient;
            if (result.Keys.Count > 0 && result.ContainsKey("StringResult"))
            {
                resultValue = (result["StringResult"] as PropertyStringValue).StringValue;
            }

            return response;
        }


        /// <summary>
        /// Shows the migration assistant message. Only the response is returned; no text is copied
        /// back to the caller.
        /// </summary>
        public static CZGUIEventResponse CreateAndAddResponseShowMigrationAssistent(string message, string instruction,
            string text, List<CZDialogResult> possibleAnswers, string questionText = null)
        {
            var response = new CZGUIEventResponse(new DialogCallback(), possibleAnswers);
            lock (_LockList)
            {
                _CurrentCZGUIEventResponses.Add(response);
            }
            var serverEvent = new ServerEventCZGUIShowMigrationAssistent(response.ID, message, instruction,
                text, possibleAnswers, questionText);

            FireStateChanged(response, serverEvent);

            response.WaitForResponse(serverEvent);
            return response;
        }


        /// <summary>
        /// Called for keypad input. It walks a ToList snapshot so that Remove inside the loop does
        /// not break enumeration. Tool mount and unmount prompts accept any result, while other
        /// dialogs close only if the result is one of their answers. Example: Done gives OK, so a
        /// tool-mount prompt and an OK/Cancel list both close, but a dialog offering only Cancel
        /// stays open.
        /// </summary>
        private static void SetResultToCurrentlyActiveResponses(CZDialogResult result)
        {
            lock (_LockList)
            {
                foreach (var response in _CurrentCZGUIEventResponses.ToList())
                {
                    if (response is CZGUIEventResponseToolMounted || response is CZGUIEventResponseToolUnmounted)
                    {
                        response.SetDialogResult(result);
                        _CurrentCZGUIEventResponses.Remove(response);
                        FireStateChanged(response, new ServerEventCZGUICloseDialog(Guid.NewGuid(), response.ID));
                    }
                    else if (response.PossibleAnswers.Contains(result))
                    {
                        response.SetDialogResult(result);
                        _CurrentCZGUIEventResponses.Remove(response);
                        FireStateChanged(response, new ServerEventCZGUICloseDialog(Guid.NewGuid(), response.ID));
                    }
                }
            }
        }


        /// <summary>
        /// Matching is exact and case-sensitive, so only the strings F4 and Done have any effect.
        /// </summary>
        public static void HandleControlPanelInput(string input)
        {
            // Input from the numerical keypad of the machine, like STOP, INV, XYZ, 
            switch (input)
            {
                case "F4": // STOP button or ESC
                    SetResultToCurrentlyActiveResponses(CZDialogResult.Cancel);
                    break;
                case "Done": // Done button
                    SetResultToCurrentlyActiveResponses(CZDialogResult.OK);
                    break;
                default: // unknown
                    break;
            }
        }

        /// <summary>
        /// True once no registry entry has this ID, meaning the request was settled and
        /// unregistered. After a DialogIsOpened answer it stays false.
        /// </summary>
        private static bool RequestHasAnswer(Guid id)
        {
            return (_CurrentCZGUIEventResponses.FindAll(i => i.ID == id).Count <= 0);
        }

        /// <summary>
        /// Runs under _LockList.
        /// </summary>
        public static void AbortAll()
        {
            lock (_LockList)
            {
                // Every registered request is aborted and removed, whatever its type, again over a
                // snapshot. Afterwards RequestHasAnswer is true for all of them, and
                // FindResponseWithIdAndSetResult returns null for their IDs.
                foreach (var response in _CurrentCZGUIEventResponses.ToList())
                {
                    response.Abort();
                    _CurrentCZGUIEventResponses.Remove(response);
                }
            }
        }       


        /// <summary>
        /// Needs a subscriber before any request method runs, or FireStateChanged throws.
        /// </summary>
        public static event StateChangedEventHandler StateChanged;


        /// <summary>
        /// Traces the event, then invokes StateChanged on the caller's thread with the response as
        /// sender. With no subscriber it throws rather than dropping the dialog.
        /// </summary>
        private static void FireStateChanged(CZGUIEventResponse response, ServerEventCZGUI ev)
        {
            if (StateChanged != null)
            {
                System.Diagnostics.Trace.WriteLine("CZGuiEventResponseHelper fired "+ ev.ToString());
                StateChanged(response, ev);
            }
            else
                throw new Exception("No listening Message handler");
        }

    }
}
