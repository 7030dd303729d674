/*
 * Plays both server and client of CZ GUI dialogs around a static helper. The constructor
 * subscribes Forward to the helper's static StateChanged event, and Forward records each event and
 * passes it, after a short delay, to the client delegate on another thread. AskClient sets that
 * delegate and then runs the blocking dialog call on a pool thread with a time limit, so call and
 * answer always run on different threads. Because the events are static, every handler a test adds
 * is removed again, in Dispose or in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Zenlelio.WELVIREL.CMMOS.CommandUtility;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.ErrorHandling;

namespace Zenlelio.WELVIREL.Tests.CommandUtility
{
    public class ClientDialogTests : IDisposable
    {
        private static readonly List<CZDialogResult> OkCancel = new List<CZDialogResult> { CZDialogResult.OK, CZDialogResult.Cancel };
        /// <summary>
        /// Every event Forward receives, in arrival order; it is locked because Forward runs on the
        /// thread that raises the event while the tests read the list on theirs.
        /// </summary>
        private readonly List<ServerEventCZGUI> _Seen = new List<ServerEventCZGUI>();
        /// <summary>
        /// AskClient sets this before starting the call, so Forward already finds the matching
        /// answer when the dialog's event arrives.
        /// </summary>
        private Action<CZGUIEventResponse, ServerEventCZGUI> _Client;

        /// <summary>
        /// Plays the server: it subscribes to the dialog events and forwards each one to the
        /// "client" (_Client), which answers from another thread; the events seen are kept.
        /// </summary>
        public ClientDialogTests()
        {
            // xUnit creates and disposes one instance per test, so this subscription lasts only
            // for a single test.
            CZGuiEventResponseHelper.StateChanged += Forward;
        }

        public void Dispose()
        {
            CZGuiEventResponseHelper.StateChanged -= Forward;
        }

        private void Forward(object sender, ServerEventCZGUI ev)
        {
            lock (_Seen) _Seen.Add(ev);
            // Copied so that the task answers with the delegate current when the event arrived,
            // even if AskClient sets another one before the task runs.
            var client = _Client;
            // Close-dialog events are only recorded; no client answers them.
            if (!(ev is ServerEventCZGUICloseDialog))
                Task.Run(() => { Thread.Sleep(20); client((CZGUIEventResponse)sender, ev); });
        }

        /// <summary>
        /// Returns what ask returns or throws what ask threw, and fails after 5000 ms.
        /// </summary>
        private T AskClient<T>(Func<T> ask, Action<CZGUIEventResponse, ServerEventCZGUI> client)
        {
            _Client = client;
            Task<T> task = Task.Run(ask);
            try
            {
                if (!task.Wait(5000))
                {
                    // Releases the call that is still waiting, so its thread ends before the
                    // TimeoutException fails the test.
                    CZGuiEventResponseHelper.AbortAll();
                    throw new TimeoutException("no answer");
                }
                return task.Result;
            }
            catch (AggregateException e)
            {
                // Task.Wait and Result wrap the call's exception in an AggregateException;
                // unwrapping it lets Assert.Throws match ManualAbortException exactly.
                throw e.InnerException;
            }
        }

        /// <summary>The client's close-dialog command, as the server hands it on.</summary>
        private static void CloseDialog(Guid id, string result, params Property[] further)
        {
            // The id travels through the command's parameters as text and comes back as
            // param.Guid, as in a real close command; Enum.Parse turns a result such as "OK" into
            // CZDialogResult.OK.
            var param = new ParamCZGUICloseDialog(JobTag.CreateErrorTag(), null, id.ToString(), result, further);
            CZGuiEventResponseHelper.FindResponseWithIdAndSetResult(param.Guid,
                (CZDialogResult)Enum.Parse(typeof(CZDialogResult), param.DialogResult), null, param.AdditionalInformations);
        }

        [Fact]
        public void DialogsReturnTheAnswerTheClientSendsFromAnotherThread()
        {
            // The StringResult property carries the answer text: "T2" for a tool selection,
            // "Typed" for any other dialog.
            Action<CZGUIEventResponse, ServerEventCZGUI> client = (r, ev) => CloseDialog(ev.GUID, "OK", new PropertyStringValue("StringResult", ev is ServerEventCZGUIToolSelection ? "T2" : "Typed"));

            string text = null;
            var input = AskClient(() => CZGuiEventResponseHelper.CreateAndAddResponseInputBox("Name?", null, "Enter", null, OkCancel, CZGUIIcons.None, ref text), client);
            Assert.Equal(CZDialogResult.OK, input.DialogResult);
            Assert.Equal("Typed", text);

            string tool = null;
            var selection = AskClient(() => CZGuiEventResponseHelper.CreateAndAddResponseToolSelection(new List<string> { "T1", "T2" }, ref tool), client);
            Assert.Equal("T2", tool);
            // The client first reports DialogIsOpened and sends OK only 100 ms later; since the
            // result is OK, the first report does not end the dialog.
            var dialog = AskClient(() => CZGuiEventResponseHelper.CreateAndAddResponse("Go on?", null, "Part", null, OkCancel),
                (r, ev) => { CloseDialog(ev.GUID, "DialogIsOpened"); Thread.Sleep(100); client(r, ev); });
            Assert.Equal(CZDialogResult.OK, dialog.DialogResult);

            List<ServerEventCZGUI> shown;
            // Filtered this way, the events shown come in the order in which the dialogs were
            // asked.
            lock (_Seen) shown = _Seen.FindAll(e => !(e is ServerEventCZGUICloseDialog));
            Assert.IsType<ServerEventCZGUIShowInputBox>(shown[0]);
            Assert.IsType<ServerEventCZGUIToolSelection>(shown[1]);
            Assert.Equal(new[] { input.ID, selection.ID, dialog.ID }, new[] { shown[0].GUID, shown[1].GUID, shown[2].GUID });
            // After its answer the dialog is no longer registered, so a second answer finds
            // nothing and the lookup returns null.
            Assert.Null(CZGuiEventResponseHelper.FindResponseWithIdAndSetResult(dialog.ID, CZDialogResult.Cancel, null, null));

            // The migration assistant sends its message and then its text.
            var migration = AskClient(() => CZGuiEventResponseHelper.CreateAndAddResponseShowMigrationAssistent("Migrate?", "Import", "Press \"OK\"", OkCancel), client);
            ServerEventCZGUI assistant;
            lock (_Seen) assistant = _Seen.Find(e => e.GUID == migration.ID);
            assistant.InitResponse(null);
            // The quotes around OK in the third argument are gone from the response text.
            Assert.Contains("Text(\"Migrate?\"), Instruction(\"Import\"), Text(\"Press OK\")", assistant.Response.ToString());
        }

        [Fact]
        public void TouchesAndControlPanelKeysCloseTheOpenDialogs()
        {
            var point = new CMMMeasPoint();
            // The touch closes every dialog that awaits one, which gives the result Probing and
            // that same point.
            var touched = AskClient(() => CZGuiEventResponseHelper.CreateAndAddResponseAwaitingTouch("Touch", null, "Sphere", null, OkCancel, CZGUIIcons.None),
                (r, ev) => CZGuiEventResponseHelper.FindAllResponsesWhichAwaitsTouchAndClose(point));
            Assert.Equal(CZDialogResult.Probing, touched.DialogResult);
            Assert.Same(point, touched.ProbingPosition);
            ServerEventCZGUI close = null;
            // The close event may arrive after the call has returned, so the test polls for it for
            // up to 5 s.
            Assert.True(SpinWait.SpinUntil(() => { lock (_Seen) return (close = _Seen.Find(e => e is ServerEventCZGUICloseDialog)) != null; }, 5000));
            Assert.Equal("ServerEventCZGUI [Guid=" + close.GUID + "]", close.ToString());

            var mounted = AskClient(() => CZGuiEventResponseHelper.CreateAndAddResponseAwaitingToolMount(),
                (r, ev) => CZGuiEventResponseHelper.HandleControlPanelInput("Done"));
            Assert.Equal(CZDialogResult.OK, mounted.DialogResult);
            var cancelled = AskClient(() => CZGuiEventResponseHelper.CreateAndAddResponse("Go on?", null, "Part", null, OkCancel),
                (r, ev) => { CZGuiEventResponseHelper.HandleControlPanelInput("F9"); CZGuiEventResponseHelper.HandleControlPanelInput("F4"); });
            Assert.Equal(CZDialogResult.Cancel, cancelled.DialogResult);

            // Answers without extra values leave the caller's value as it was.
            string chosen = "before";
            var toolKey = AskClient(() => CZGuiEventResponseHelper.CreateAndAddResponseToolSelection(new List<string> { "T1", "T2_Star" }, ref chosen),
                (r, ev) => CZGuiEventResponseHelper.HandleControlPanelInput("F4"));
            // F4 cancels the selection and leaves chosen untouched.
            Assert.Equal((CZDialogResult.Cancel, "before"), (toolKey.DialogResult, chosen));
            var list = AskClient(() => CZGuiEventResponseHelper.CreateAndAddResponseShowSelectionList(new List<string> { "A", "B" }, ref chosen), (r, ev) =>
            {
                var closeParams = new ParamCZGUICloseDialog(JobTag.CreateErrorTag(), null, ev.GUID.ToString(), "OK");
                CZGuiEventResponseHelper.FindResponseWithIdAndSetResult(closeParams.Guid, CZDialogResult.OK, null, closeParams.AdditionalInformations);
            });
            // An OK without a StringResult property also leaves chosen unchanged.
            Assert.Equal((CZDialogResult.OK, "before"), (list.DialogResult, chosen));

            Assert.Throws<ManualAbortException>(() => AskClient(() => CZGuiEventResponseHelper.CreateAndAddResponseAwaitingToolUnmountWithTimeout(),
                (r, ev) => CZGuiEventResponseHelper.AbortAll()));
            // Removed early so that no subscriber is left; Dispose removes it once more.
            CZGuiEventResponseHelper.StateChanged -= Forward;
            // With no subscriber, the call throws; Assert.Throws matches the exact type, so it is
            // a plain Exception.
            Assert.Throws<Exception>(() => CZGuiEventResponseHelper.CreateAndAddResponseShowConnectionErrorDialog());
        }

        [Fact]
        public void ServerShutdownEventAbortsAWaitingDialog()
        {
            // A named system event; the test expects that signalling it aborts the waiting dialog
            // with ManualAbortException.
            using (var shutdown = new EventWaitHandle(false, EventResetMode.ManualReset, "DMEServerShutdown"))
            {
                try
                {
                    Assert.Throws<ManualAbortException>(() => AskClient(() => CZGuiEventResponseHelper.CreateAndAddResponse("Go on?", null, "Part", null, OkCancel),
                        (r, ev) => shutdown.Set()));
                }
                finally
                {
                    // The event is manual reset, so without this it would stay signalled for
                    // anything that opens the same name later.
                    shutdown.Reset();
                }
            }
        }

        [Fact]
        public void ProgressIndicatorRaisesShowActualizeAndClose()
        {
            var seen = new List<ServerEventCZGUI>();
            CZGUIProgressIndicatorAdministration.ProgressStateChangedEventHandler handler = (s, ev) => seen.Add(ev);
            var id = Guid.NewGuid();
            CZGUIProgressIndicatorAdministration.ProgressStateChanged += handler;
            try
            {
                CZGUIProgressIndicatorAdministration.ShowProgressIndicator(id, "Calibrating", "Sphere");
                CZGUIProgressIndicatorAdministration.ActualizeValueInProgressIndicator(id, 0.5);
                CZGUIProgressIndicatorAdministration.CloseProgressIndicator(id);
            }
            finally
            {
                // Removed in the finally block so that later tests do not add to this list.
                CZGUIProgressIndicatorAdministration.ProgressStateChanged -= handler;
            }

            Assert.Equal(new[] { typeof(ServerEventCZGUIShowProgress), typeof(ServerEventCZGUIActualizeProgress), typeof(ServerEventCZGUICloseProgress) },
                seen.ConvertAll(e => e.GetType()).ToArray());
            Assert.All(seen, e => Assert.Equal(id, e.GUID));
            // Show was called without a value, and the event then carries -1.
            Assert.Equal(-1, ((ServerEventCZGUIShowProgress)seen[0]).InitialValue);
            // Builds the Response that the next line checks against the exact text sent for this
            // event.
            seen[1].InitResponse(null);
            Assert.Equal("E9683 # ServerEventCZGUIActualizeProgress(Guid(\"" + id + "\"), Value(0.5))", seen[1].Response.ToString());
        }
    }
}
