/*
 * Exercises job dispatch through ServerBase, the angle-combination pool and small helpers. A
 * Server hands queued jobs and commands to the Host, which logs every call and later runs the
 * queued jobs as both job and tool context. The expected Log therefore checks dispatch order,
 * execution order and how a failure is reported. The pool tests check selection order and free
 * counts, and that writing a pool to a stream and reading it back gives the same Describe text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using Zenlelio.WELVIREL.CMMOS.CMMConfiguration;
using Zenlelio.WELVIREL.CMMOS.CommandUtility;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.Tests.CommandUtility
{
    public class JobModelAndHelperTests
    {
        [Fact]
        public void ServerHandsJobsAndCommandsToItsConnectorWhichRunsTheJobs()
        {
            var host = new Host();
            // Setting ServerSessionConnector routes whatever the server enqueues and dispatches to
            // the host.
            var server = new Server { ServerSessionConnector = host };
            var measure = new MeasureJob(new JobTag("00007"), JobControlFlags.SyncPoint | JobControlFlags.NoMachineNeeded);
            // The delegate gets the job, the job context and the tool context; the logged
            // comparison of the context with host is expected to be True.
            measure.ExecuteDelegate = (job, context, tool) =>
                tool.LogTraceMessage("ran " + job.Tag + " " + job.JobFlags + " " + ReferenceEquals(context, host));
            var failing = new MeasureJob(new JobTag("00008"), JobControlFlags.Normal);
            // The ServerErrorException thrown here is expected to reach RunQueuedJobs as a
            // JobErrorException carrying BufferFull.
            failing.ExecuteDelegate = (job, context, tool) =>
                throw new ServerErrorException(Guid.Empty, PredefinedError.BufferFull, "no room", "Measure");
            server.Enqueue(measure);
            // This job has no ExecuteDelegate, so it runs without adding a Log entry.
            server.Enqueue(new MeasureJob(new JobTag("00009"), JobControlFlags.Normal));
            server.Enqueue(failing);
            // An unknown command goes to the connector's DispatchUnknownCommand with its tag and
            // name, and a raw command line goes to DispatchCommandString unchanged.
            server.DispatchCommand(new JobTag("00010"), "CustomCommand", new CommandParameter[0], null);
            server.DispatchCommandString("00011 GetProp(Tool.A())", null);

            // Nothing runs before this call, so every queue and dispatch entry comes before the
            // execution entries.
            host.RunQueuedJobs();

            // Jobs run in queue order: 00007, 00009, 00008. The failure line shows the error code,
            // the context text with the location Guid, and the message.
            Assert.Equal(new[]
            {
                "queued 00007", "queued 00009", "queued 00008", "unknown 00010 CustomCommand", "line 00011 GetProp(Tool.A())",
                "ran 00007 SyncPoint, NoMachineNeeded True",
                "failed 00008 BufferFull Location: 00000000-0000-0000-0000-000000000000 no room"
            }, host.Log);
        }

        [Fact]
        public void AngleCombinationPoolSelectsAndFreesCombinations()
        {
            AngleCombinationDataPool pool = AngleCombinationDataPool.CreateDefault();
            // The default pool holds four mandatory and eight free combinations.
            Assert.Equal(4, pool.MandatoryCombinations.Length);
            Assert.Equal(8, pool.FreeCombinations.Length);

            AngleCombination mandatory = pool.MandatoryCombinations[1];
            // Setting ValueIndex and Position selects this mandatory combination at position 2.
            mandatory.ValueIndex = 1;
            mandatory.Position = 2;
            AngleCombination user = pool.AddUserDefinedAngleCombination(45, -30);
            user.Position = 1;
            // The optional combination gets no Position and is not among the selected ones.
            pool.AddOptionalAngleCombination(new Angles(10, 20), new Angles(-10, -20));
            // SelectedCombinations is ordered by Position, so the user combination at 1 comes
            // before the mandatory one at 2; the free count stays at eight.
            Assert.Equal(new[] { "45/-30", "-90/0" }, pool.SelectedCombinations.Select(c => c.AxisA + "/" + c.AxisB));
            Assert.Equal(8, pool.FreeCombinations.Length);

            // After unselecting both, nothing is selected, and the pool holds nine combinations,
            // all nine free.
            pool.UnselectCombination(user);
            pool.UnselectCombination(mandatory);
            Assert.Empty(pool.SelectedCombinations);
            Assert.Equal(9, pool.AngleCombinations.Length);
            Assert.Equal(9, pool.FreeCombinations.Length);
        }

        [Fact]
        public void AngleCombinationPoolReadBackEqualsPoolWritten()
        {
            AngleCombinationDataPool pool = AngleCombinationDataPool.CreateDefault();
            pool.Name = "Probe 1";
            pool.MandatoryCombinations[0].ValueIndex = 1;
            pool.MandatoryCombinations[0].Position = 3;
            pool.AddUserDefinedAngleCombination(45, -30).Position = 1;
            var stream = new MemoryStream();
            pool.ToStream(stream);
            // Rewind so that FromStream starts at the first written byte.
            stream.Position = 0;

            AngleCombinationDataPool back = AngleCombinationDataPool.FromStream(stream);

            Assert.Equal(Describe(pool), Describe(back));
        }

        [Fact]
        public void HelpersCompareVersionsReadDatesTrackValidityAndReportLostSessions()
        {
            Assert.Equal(new[] { -1, 0, 1, -1, 0, -1 }, new[]
            {
                CheckVersion.CheckVersionString("8.1", "8.0.3"),
                CheckVersion.CheckVersionString("8.4", "8.4.0.0"),
                CheckVersion.CheckVersionString("8.4.0.471", "8,4;1"),
                CheckVersion.CheckVersionString("8.x.1", "8.0"),
                CheckVersion.CheckVersionString("", null),
                CheckVersion.CheckVersionString("8", null)
            });
            // The dotted form is read day first, giving 3 July; the slash form is read month
            // first, giving 7 March. A dashed date without seconds, or a one-digit seconds field,
            // gives null instead of a date.
            Assert.Equal(new DateTime(2021, 7, 3, 10, 20, 30), SDODateTimeHelper.GetDateFromSDOString("03.07.2021 10:20:30"));
            Assert.Equal(new DateTime(2021, 3, 7, 10, 20, 30), SDODateTimeHelper.GetDateFromSDOString("03/07/2021 10:20:30"));
            Assert.Null(SDODateTimeHelper.GetDateFromSDOString("2021-07-03 10:20"));

            var offset = new ValueWithValidity<double>();
            offset.Value = 0.5;
            // The copy has its own state: invalidating the original sets it to false and 0.0,
            // while the copy keeps true and 0.5.
            var copy = new ValueWithValidity<double>(offset);
            offset.Invalidate();
            Assert.Equal(new object[] { false, 0.0, true, 0.5 }, new object[] { offset.IsValid, offset.Value, copy.IsValid, copy.Value });

            var lost = new List<int>();
            SessionMonitoring.SessionConnectionLostEventHandler handler = (sender, e) => lost.Add(e.SessionID);
            // SessionConnectionLost is static, so the handler is removed in finally; left
            // subscribed, it would keep collecting IDs fired by other tests.
            SessionMonitoring.SessionConnectionLost += handler;
            try
            {
                SessionMonitoring.FireConnectionLost(3);
                SessionMonitoring.FireConnectionLost(5);
            }
            finally
            {
                SessionMonitoring.SessionConnectionLost -= handler;
            }
            // Each fired ID reaches the handler once, in firing order.
            Assert.Equal(new[] { 3, 5 }, lost);
        }

        [Fact]
        public void SdoDateCutShortInTheSecondsGivesNoDate()
        {
            Assert.Null(SDODateTimeHelper.GetDateFromSDOString("03.07.2021 10:20:3"));
        }

        /// <summary>
        /// Renders a pool as text: its name, then for each combination a kind letter (M, O, U or
        /// ?), ValueIndex, Position, ManualMode, ReQualify and the angles.
        /// </summary>
        private static string Describe(AngleCombinationDataPool pool)
        {
            return pool.Name + ": " + string.Join("; ", pool.AngleCombinations.Select(c =>
                (c.IsMandatory ? "M" : c.IsOptional ? "O" : c.IsUserDefined ? "U" : "?")
                + " " + c.ValueIndex + " " + c.Position + " " + c.ManualMode + " " + c.ReQualify
                + " " + string.Join(",", c.Angles.Select(a => a.ToString()))));
        }

        /// <summary>
        /// Gives the test a public way to call ServerBase's EnqueueJob, which passes the job on to
        /// the connector.
        /// </summary>
        private class Server : ServerBase
        {
            public void Enqueue(Job job)
            {
                EnqueueJob(job);
            }
        }

        /// <summary>
        /// A concrete Job that carries only its tag; its work is set through ExecuteDelegate.
        /// </summary>
        private class MeasureJob : Job
        {
            public MeasureJob(JobTag tag, JobControlFlags flags)
                : base(new JobParameters(tag, null), flags)
            {
            }
        }

        /// <summary>
        /// Plays the server host: session connector, job processor and both execution contexts.
        /// </summary>
        private class Host : IServerSessionConnector, IJobExecutionContext, IToolExecutionContext
        {
            /// <summary>
            /// Holds one line per call the server or a job makes on the host; the first test
            /// compares the whole list.
            /// </summary>
            public readonly List<string> Log = new List<string>();
            private readonly List<Job> _Queue = new List<Job>();

            /// <summary>
            /// Runs jobs in queue order with the host as both contexts. A JobErrorException is
            /// logged and the loop goes on, so a failure does not stop later jobs.
            /// </summary>
            public void RunQueuedJobs()
            {
                foreach (Job job in _Queue)
                {
                    try
                    {
                        job.Execute(this, this);
                    }
                    catch (JobErrorException e)
                    {
                        Log.Add("failed " + job.Tag + " " + e.ErrorCode + " " + e.Context + " " + e.Message);
                    }
                }
            }

            /// <summary>
            /// Stores the job without running it, so execution happens only in RunQueuedJobs.
            /// </summary>
            public void EnqueueJob(Job job)
            {
                _Queue.Add(job);
                Log.Add("queued " + job.Tag);
            }

            public void DispatchUnknownCommand(JobTag jobTag, string command, CommandParameter[] parameters, ReceiveJobResponseDelegate responseDelegate)
            {
                Log.Add("unknown " + jobTag + " " + command);
            }

            public void DispatchCommandString(string commandLine, ReceiveJobResponseDelegate responseDelegate)
            {
                Log.Add("line " + commandLine);
            }

            public void LogTraceMessage(string message)
            {
                Log.Add(message);
            }

            /// <summary>
            /// Members the tests never reach: the events ignore subscribers, and the rest throw
            /// NotSupportedException, so any unexpected use fails the test.
            /// </summary>
            public event ServerEventHandlerDelegate OnServerEvent { add { } remove { } }
            public event BroadcastServerEventHandlerDelegate OnBroadcastServerEvent { add { } remove { } }
            public event EventHandler BeforeAbort { add { } remove { } }
            public IMachineConnection Machine => throw new NotSupportedException();
            public IJobExecutionInformationStorage InformationStorage => throw new NotSupportedException();
            public Config TempConfig => throw new NotSupportedException();
            public QueueResponseToResultDelegate ResultDelegate => throw new NotSupportedException();
            public IActiveDaemonsAdministrator ActiveDaemons => throw new NotSupportedException();
            public void HandleServerEvent(object sender, ServerEventEventArgs eventArgs) => throw new NotSupportedException();
            public void BroadcastServerEvent(ServerEvent serverEvent, IServerSession callingSession) => throw new NotSupportedException();
            public void CreateNewConfig(string name) => throw new NotSupportedException();
            public void ClearNewConfig() => throw new NotSupportedException();
            public JobTag Tag => throw new NotSupportedException();
            public void ReportData(JobResponseData dataResponse) => throw new NotSupportedException();
            public void ReportServerEvent(ServerEvent serverEvent) => throw new NotSupportedException();
            public void ErrorAbort(Guid location, PredefinedError dmeServerError, string caption, Exception inner) => throw new NotSupportedException();
            public void ErrorAbort(Guid location, PredefinedError dmeServerError, string caption) => throw new NotSupportedException();
            public void ErrorAbort(Guid location, PredefinedError dmeServerError) => throw new NotSupportedException();
            public void ResetErrorAbort() => throw new NotSupportedException();
            public IControlCallback GetNewCallback() => throw new NotSupportedException();
            public bool WaitForSingleCallback(IControlCallback callbackToWaitFor, bool waitForCompleted) => throw new NotSupportedException();
            public void WaitForMultipleCallbacks(IControlCallback[] callbacksToWaitFor) => throw new NotSupportedException();
            public void WaitForAllCallbacks() => throw new NotSupportedException();
            public void AllowParalelExecution() => throw new NotSupportedException();
            public void Abort(Guid location, PredefinedError dmeServerError, string message, string caption, Exception inner) => throw new NotSupportedException();
            public bool IsExecutionAborting => throw new NotSupportedException();
            public bool IsExecutionAborted => throw new NotSupportedException();
            public void EnableUser(bool enable) => throw new NotSupportedException();
            public IServerEventReporter ServerEventReporter => throw new NotSupportedException();
            public void LogExternalSensorMessage(string message) => throw new NotSupportedException();
            public void LogException(Exception exception) => throw new NotSupportedException();
            public object JobProcessorLogger => throw new NotSupportedException();
            public ServerCallReason CallReason => throw new NotSupportedException();
            public ManualResetEvent FinalizeAfterAbort => throw new NotSupportedException();
        }
    }
}
