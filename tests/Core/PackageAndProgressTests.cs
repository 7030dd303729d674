/*
 * Exercises the OPC package writer and reader together with progress reporting. One fact writes
 * parts under two categories, deletes one, and stores a version and a category. It reads them back
 * and cross-checks the part list with System.IO.Packaging. The other facts drive nested progress
 * stages into a recording provider and check the guards on steps, stage weights and reported
 * values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Zenlelio.WELVIREL.Packaging;

namespace Zenlelio.WELVIREL.Tests.Core
{
    public class PackageAndProgressTests
    {
        /// <summary>
        /// The relationship type tying plan parts to the package, so ReadContents(Relation) finds
        /// them.
        /// </summary>
        private const string Relation = "http://schemas.example.org/measurement/plan";

        /// <summary>
        /// Acts as both provider and observer, so every Progress it starts reports back to it;
        /// values are rounded to 6 places so summed fractions compare exactly.
        /// </summary>
        private sealed class RecordingProvider : IProgressProvider, IProgressObserver
        {
            public readonly List<double> Values = new List<double>();
            public readonly List<string> Stages = new List<string>();

            public Task<Progress> StartProgressAsync(ProgressTraits traits, CancellationToken cancellationToken)
                => Task.Run(() => new Progress(traits, cancellationToken, this));

            public void OnNext(ProgressChangedEventArgs e) => Values.Add(System.Math.Round(e.Value, 6));
            public void OnNextStage(ProgressTraits traits) => Stages.Add(traits.Caption);
            public void OnError(Exception error) { }
            public void OnCompleted() { }
        }

        [Fact]
        public void PackageKeepsPartsOfTwoCategoriesVersionAndCategory()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var file = Path.Combine(folder, "plan.zip");
                // Bytes cycling through 0..255, compared byte for byte after reading back.
                var large = Enumerable.Range(0, 10000).Select(i => (byte)i).ToArray();
                var progress = new Progress();
                var reported = new List<double>();
                // Collects the raw values reported while the scan part is written; the last must
                // be 1.0.
                progress.Subscribe(new Observer(reported));
                var written = DateTime.Now;
                using (var stream = new FileStream(file, FileMode.Create, FileAccess.ReadWrite))
                using (var writer = new OPCWriter(stream, OPCPackageHelper.DefaultUriSelector))
                {
                    // The delegate writes the 7 bytes of "<Plan/>" into the part stream.
                    writer.WriteContent("plan.xml", "Plans", "text/xml", Relation, s => s.Write(Encoding.UTF8.GetBytes("<Plan/>"), 0, 7));
                    writer.WriteContent("old.xml", "Plans", "text/xml", Relation, s => s.WriteByte(1));
                    writer.WriteContent("scan.bin", "Data", "application/octet-stream", new MemoryStream(large), progress);
                    writer.WriteContent("notes.txt", "Data", "text/plain", new MemoryStream(Encoding.UTF8.GetBytes("probe M2")));
                    // Deleted before the package is closed, so the reader no longer sees it and
                    // ReadContents(Relation) yields only plan.xml.
                    writer.DeleteContent("old.xml", "Plans");
                    writer.WriteVersion(new Version(3, 1, 2));
                    writer.WriteCategory("MeasurementPlan");
                }
                Assert.Equal(1.0, reported.Last(), 6);

                using (var stream = File.OpenRead(file))
                using (var reader = new OPCReader(stream, OPCPackageHelper.DefaultUriSelector))
                {
                    Assert.Equal(new Version(3, 1, 2), reader.ReadVersion());
                    Assert.Equal("MeasurementPlan", reader.ReadCategory());
                    // The modified time must lie between one second before writing began and now.
                    Assert.InRange(reader.Modified, written.AddSeconds(-1), DateTime.Now);
                    Assert.True(reader.ContentExists("scan.bin", "Data"));
                    Assert.False(reader.ContentExists("old.xml", "Plans"));
                    // The category becomes the folder in the part name.
                    Assert.Equal(new[] { "/Plans/plan.xml" }, reader.ReadContents(Relation).Select(c => c.Name));
                    string plan = null;
                    reader.ReadContents(Relation).Single().Read(s => plan = new StreamReader(s).ReadToEnd());
                    Assert.Equal("<Plan/>", plan);

                    var scan = new MemoryStream();
                    reader.ReadContent("scan.bin", "Data", scan, new Progress());
                    Assert.Equal(large, scan.ToArray());
                    var notes = new MemoryStream();
                    reader.ReadContent("notes.txt", "Data", notes);
                    Assert.Equal("probe M2", Encoding.UTF8.GetString(notes.ToArray()));
                }

                using (var package = Package.Open(file, FileMode.Open, FileAccess.Read))
                    Assert.Equal(new[] { "/Data/notes.txt", "/Data/scan.bin", "/Plans/plan.xml" },
                                 package.GetParts().Select(p => p.Uri.OriginalString).Where(u => !u.StartsWith("/package") && !u.Contains("_rels")).OrderBy(u => u));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public async Task NestedStagesReportIntoTheProviderUntilCancelled()
        {
            var provider = new RecordingProvider();
            var cancellation = new CancellationTokenSource();
            var progress = await provider.StartProgressAsync(new ProgressTraits { Caption = "Measure" }, cancellation.Token);
            using (progress)
            {
                // The Scan stage is worth 0.5 over 4 steps, so each step adds 0.125, and leaving
                // it sets the total to 0.5 even though only two steps ran.
                using (progress.NextStage(0.5, new ProgressTraits { Caption = "Scan", Steps = 4 }))
                {
                    progress++;
                    progress++;
                }
                using (progress.NextStage(0.25, new ProgressTraits { Caption = "Evaluate" }))
                    progress.Report(0.5);
                progress.Report(0.9);

                Assert.Equal(new[] { "Scan", "Evaluate" }, provider.Stages);
                Assert.Equal(new[] { 0.125, 0.25, 0.5, 0.625, 0.75, 0.9 }, provider.Values);
                Assert.False(progress.IsCancellationRequested);
                cancellation.Cancel();
                // The token given to StartProgressAsync drives IsCancellationRequested and
                // ThrowIfCancellationRequested.
                Assert.Throws<OperationCanceledException>(() => progress.ThrowIfCancellationRequested());
            }
            using (var uncancellable = await provider.StartProgressAsync())
                Assert.False(uncancellable.IsCancellationRequested);
        }

        [Fact]
        public void ProgressRefusesStepsWithoutCountAndStagesBeyondTheRest()
        {
            var progress = new Progress(new ProgressTraits { Steps = 0 });
            // With no step count, incrementing is refused.
            Assert.Throws<InvalidOperationException>(() => progress++);

            using (progress.NextStage(0.75))
            {
            }
            // After a 0.75 stage only 0.25 is left, so a 0.5 stage is out of range, as is a value
            // above 1.
            Assert.Throws<ArgumentOutOfRangeException>(() => progress.NextStage(0.5));
            Assert.Throws<ArgumentOutOfRangeException>(() => progress.Report(1.5));
        }

        /// <summary>
        /// Keeps the values unrounded, unlike RecordingProvider.
        /// </summary>
        private sealed class Observer : IObserver<ProgressChangedEventArgs>
        {
            private readonly List<double> _Values;
            public Observer(List<double> values) { _Values = values; }
            public void OnNext(ProgressChangedEventArgs e) => _Values.Add(e.Value);
            public void OnError(Exception error) { }
            public void OnCompleted() { }
        }
    }
}
