/*
 * Tests assorted core helpers: an interface proxy that fans calls out to many objects,
 * resource-based localization for enums and property descriptors, path and file-name types, file
 * dialog filters, directory copying, culture-independent named values, shared references with
 * reactive subscriptions, weak event handlers, and bitmap helpers. The nested types only serve as
 * inputs. Two facts touch process-wide state, the current culture and a static counter, and each
 * resets or restores that state itself. Temporary folders are deleted in finally blocks even when
 * an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Zenlelio.WELVIREL.Collections;
using Zenlelio.WELVIREL.Contracts;
using Zenlelio.WELVIREL.Core;
using Zenlelio.WELVIREL.Core.Tools;
using Zenlelio.WELVIREL.Disposables;
using Zenlelio.WELVIREL.Events;
using Zenlelio.WELVIREL.Extensions;
using Zenlelio.WELVIREL.IO;
using Zenlelio.WELVIREL.Reactive;
using Zenlelio.WELVIREL.References;
using Zenlelio.WELVIREL.Values;
using ValueType = Zenlelio.WELVIREL.Values.ValueType;

namespace Zenlelio.WELVIREL.Tests.Core
{
    public class CoreHelpersTests
    {
        /// <summary>
        /// This is the interface the proxy implements. It mixes a read-write property, a read-only
        /// property and two overloads of one method, so each kind of dispatch is covered.
        /// </summary>
        public interface IAxis
        {
            double Position { get; set; }
            int Id { get; }
            void Move(double delta);
            void Move(double delta, int times);
        }

        private sealed class Axis : IAxis
        {
            public double Position { get; set; }
            public int Id { get; set; }
            public void Move(double delta) { Position += delta; }
            public void Move(double delta, int times) { Position += delta * times; }
        }

        [Fact]
        public void EnumerableProxyFansCallsOutAndReadsTheCommonValue()
        {
            var axes = new[] { new Axis { Id = 1, Position = 1 }, new Axis { Id = 2, Position = 1 } };
            // The proxy forwards each call to every element of the array.
            IAxis all = EnumerableProxy.Instance.CreateInstance<IAxis>(axes);

            all.Move(1);
            all.Move(0.5, 2);
            // Each axis goes 1 + 1 + 0.5 * 2 = 3. Both axes agree, so the getter returns that
            // common value.
            Assert.Equal(3, all.Position);
            all.Position = 5;
            Assert.Equal(new[] { 5.0, 5.0 }, axes.Select(a => a.Position));
            axes[1].Move(1);
            // Once the axes differ (5 and 6), reading a double through the proxy gives NaN.
            Assert.True(double.IsNaN(all.Position));
            // The ids 1 and 2 differ, and the int getter returns 0 for that case.
            Assert.Equal(0, all.Id);
        }

        /// <summary>
        /// The member names double as resource keys, which the localization fact looks up.
        /// </summary>
        public enum FileFilterKind { FileFilter_AllFiles, FileFilter_AllSupportedFiles }

        private sealed class FilterSetting
        {
            public FileFilterKind Kind { get; set; }
        }

        [Fact]
        public void LocalizationReadsTheCoreResourcesForEnumsAndPropertyGrids()
        {
            // The resource class is looked up by name in the assembly that holds ResourceHelper.
            var resources = typeof(ResourceHelper).Assembly.GetType("Zenlelio.WELVIREL.Core.Properties.Resources");
            // Asking for de-DE still returns the English text, and the test pins that result.
            Assert.Equal("All Supported Files", ResourceHelper.GetString(resources, "FileFilter_AllSupportedFiles", CultureInfo.GetCultureInfo("de-DE")));
            Assert.NotNull(ResourceHelper.GetResource<Icon>(resources, "CheckedOverlay", CultureInfo.InvariantCulture));

            // Attach registers the converter so that TypeDescriptor.GetConverter returns it for
            // this enum.
            LocalizableEnumConverter.Attach(typeof(FileFilterKind), resources);
            var converter = TypeDescriptor.GetConverter(typeof(FileFilterKind));
            Assert.Equal("All Supported Files", converter.ConvertToString(FileFilterKind.FileFilter_AllSupportedFiles));
            // Converting back accepts the display text without regard to case: "all files" maps to
            // FileFilter_AllFiles.
            Assert.Equal(FileFilterKind.FileFilter_AllFiles, converter.ConvertFromString("all files"));
            Assert.Equal("All Files", new I18NDescriptionAttribute("FileFilter_AllFiles", resources).Description);

            var property = new LocalizedPropertyDescriptor(TypeDescriptor.GetProperties(typeof(FilterSetting))["Kind"], "Filter");
            var setting = new FilterSetting();
            property.SetValue(setting, FileFilterKind.FileFilter_AllSupportedFiles);
            Assert.Equal("Filter", property.DisplayName);
            Assert.Equal("All Supported Files", property.Converter.ConvertToString(property.GetValue(setting)));
        }

        /// <summary>
        /// An empty traits type, needed only to fill the generic parameter of the filter classes.
        /// </summary>
        private sealed class ImportTraits : IExecutionTraits
        {
        }

        [Fact]
        public void PathsNamesAndDialogFiltersBuildWhatTheUserSees()
        {
            var file = FileName.Parse("probe.igs");
            // The + operator joins path parts; the explicit cast to string yields the platform
            // path.
            var path = FileSystemPath.Parse("models") + FileSystemPath.Parse("sensor") + file;
            Assert.Equal(Path.Combine("models", "sensor", "probe.igs"), (string)path);
            // Subtracting the leaf gives the parent path.
            Assert.Equal(path.ParentPath, path - file);
            // Subtracting a path from its own prefix leaves the relative rest.
            Assert.Equal(Path.Combine("sensor", "probe.igs"), (string)(FileSystemPath.Parse("models") - path));
            Assert.Equal("probe.igs", (string)path.Leaf);
            // CON is a reserved device name on Windows, so it is refused even with an extension.
            Assert.False(FileName.TryParse("CON.txt", out _));

            // The wildcard transform captures "probe" and "igs" and puts them into the target
            // pattern; * applies the transform.
            Assert.Equal("probe_IGS.igs", NameTransformation.FromWildcards("*-IGES.*", "*_IGS.*") * "probe-IGES.igs");
            // Each match of \d+ is looked up in the dictionary. "2" becomes "-two", and "7" has no
            // entry, so it stays as it is.
            Assert.Equal("axis-two:7", NameTransformation.FromRegEx(@"\d+", new Dictionary<string, string> { { "2", "-two" } }) * "axis2:7");

            var iges = Guid.NewGuid();
            var step = Guid.NewGuid();
            var formats = new FileDialogFilterList<ImportTraits>();
            formats.Add(new FileDialogFileFormat<ImportTraits>("STEP", new[] { "stp" }, step, (t, f, p) => true));
            formats.Add(new FileDialogFileFormat<ImportTraits>("IGES", new[] { "igs", "iges" }, iges, (t, f, p) => true));
            // The expected string lists IGES before STEP even though STEP was added first. Each
            // entry joins its extensions with "; ".
            Assert.Equal("IGES (*.igs; *.iges)|*.igs; *.iges|STEP (*.stp)|*.stp", formats.ToString(true));
            // Filter positions count from 1, so STEP comes second after IGES.
            Assert.Equal(2, formats.GetDialogFilterPosition(step));
            Assert.True(formats.FromFilterPosition(1).IsSupporting("probe.iges"));
            Assert.False(formats.FromFilterPosition(2).IsSupporting("probe.igs"));

            var filter = new FileExtensionFilter();
            filter.Add("Text", "txt");
            // The filter adds an "All Supported Files" entry in front, which joins every
            // extension, and an "All Files" entry at the end.
            Assert.Equal("All Supported Files (*.txt)|*.txt|Text (*.txt)|*.txt|All Files (*.*)|*.*", filter.ToString());
        }

        [Fact]
        public void CopyDirectoryCopiesSubfoldersWhenRecursive()
        {
            var root = Path.Combine(Path.GetTempPath(), "j16-" + Guid.NewGuid().ToString("N"));
            try
            {
                Directory.CreateDirectory(Path.Combine(root, "src", "sub"));
                File.WriteAllText(Path.Combine(root, "src", "a.txt"), "a");
                File.WriteAllText(Path.Combine(root, "src", "sub", "b.txt"), "b");

                // Without recursion only the top-level files are copied, so "sub" is missing from
                // "flat".
                DirectoryHelper.CopyDirectory(Path.Combine(root, "src"), Path.Combine(root, "flat"), false);
                DirectoryHelper.CopyDirectory(Path.Combine(root, "src"), Path.Combine(root, "deep"), true);

                Assert.False(Directory.Exists(Path.Combine(root, "flat", "sub")));
                Assert.Equal("b", File.ReadAllText(Path.Combine(root, "deep", "sub", "b.txt")));
                Assert.Equal("a", File.ReadAllText(Path.Combine(root, "deep", "a.txt")));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void NamedValuesParseConvertAndFormatIndependentOfCulture()
        {
            var previous = CultureInfo.CurrentCulture;
            // The German culture is set so that any culture-dependent formatting would show up,
            // for example "2,5" instead of "2.5".
            CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            try
            {
                var values = new NamedValueCollection { new NamedValue(Name.Parse("Speed"), 2.5) };
                values[Name.Parse("Count")] = Value.Parse(3);
                // A DateTime converts implicitly to Value.
                values[Name.Parse("Started")] = new DateTime(2026, 12, 14, 1, 2, 3);

                var readOnly = values.AsReadOnly();
                Assert.Equal(3, readOnly.Count);
                Assert.Equal("2.5", (string)readOnly[Name.Parse("Speed")]);
                // Dates come out as month/day/year with 24-hour time, whatever the current culture
                // is.
                Assert.Equal("12/14/2026 01:02:03", (string)values[Name.Parse("Started")]);
                Assert.Equal(ValueType.Integer, values[Name.Parse("Count")].Type);
                Assert.Equal((Value)"x", Value.Parse("x"));
                Assert.False(Value.TryParse(3L, out _));
                Assert.False(Name.TryParse("", out _));
                // Add refuses a name that already exists, whereas the indexer setter overwrites
                // it.
                Assert.Throws<ArgumentException>(() => values.Add(new NamedValue(Name.Parse("Speed"), 1)));
                // The shared empty collection is read-only, so writing to it throws
                // NotSupportedException.
                Assert.Throws<NotSupportedException>(() => NamedValues.Empty[Name.Parse("Speed")] = 1);
                Assert.Empty(NamedValues.Empty);
            }
            finally
            {
                CultureInfo.CurrentCulture = previous;
            }
        }

        /// <summary>
        /// Counts Dispose calls so the test can prove the resource is released exactly once.
        /// </summary>
        private sealed class CountingDisposable : IDisposable
        {
            public int Disposed;
            public void Dispose() { Disposed++; }
        }

        [Fact]
        public void LifetimeAndReactiveHelpersReleaseAndDeliverInOrder()
        {
            var resource = new CountingDisposable();
            var shared = resource.MakeShared();
            var second = new SharedReference<CountingDisposable>(shared);
            References.WeakReference<CountingDisposable> weak = shared;
            // The original handle and the copy made from it make a use count of 2.
            Assert.Equal(2, weak.UseCount);
            shared.Dispose();
            shared.Dispose();
            // Disposing the same handle twice releases only its own share once, so the resource
            // survives while the second handle holds it.
            Assert.Equal(0, resource.Disposed);
            second.Dispose();
            Assert.Equal(1, resource.Disposed);
            // After the last share is gone, the weak reference reports that it has expired.
            Assert.True(weak.IsExpired);

            var log = new List<string>();
            Action<int, string> record = (n, s) => log.Add(s + n);
            var subject = new EventSubject<int>();
            var results = new List<int>();
            // Bind fixes the second argument to "seen" and passes the emitted value as the first,
            // giving "seen1" and "seen2". Disposing the Concat result both ends the subscription
            // and logs "closed".
            using (Disposable.Concat(subject.Subscribe(record.Bind(Placeholders._1, "seen")), Disposable.Create(() => log.Add("closed"))))
            using (subject.SubscribeAsync<int, int>((v, token) => Task.FromResult(v * 10), results.Add))
            {
                subject.OnNext(1);
                subject.OnNext(2);
            }
            // Both subscriptions have ended at this point, so 3 reaches neither the log nor the
            // results.
            subject.OnNext(3);
            Assert.Equal(new[] { "seen1", "seen2", "closed" }, log);
            Assert.Equal(new[] { 10, 20 }, results);

            Predicate<int> positive = i => i > 0;
            // And combines two predicates; 4 is the only element that is both positive and even.
            var positiveEven = positive.And(i => i % 2 == 0);
            Assert.Equal(new[] { 4 }, new[] { -2, 3, 4 }.Where(i => positiveEven(i)));
            Assert.True(PredicateExtensions.Or<int>(i => i > 5, i => i < 0)(-1));
            // Requires throws the exception type given as its type argument when the condition is
            // false.
            Assert.Throws<ArgumentOutOfRangeException>(() => Contract.Requires<ArgumentOutOfRangeException>(false, "speed"));
        }

        /// <summary>
        /// A static counter, reset at the start of the fact that reads it.
        /// </summary>
        private static int _StaticCalls;

        private static void OnStaticEvent(object sender, EventArgs e)
        {
            _StaticCalls++;
        }

        private sealed class Listener
        {
            public int Calls;
            public void OnEvent(object sender, EventArgs e) { Calls++; }
        }

        [Fact]
        public void WeakEventHandlerCallsAndRemovesStaticHandlers()
        {
            _StaticCalls = 0;
            var listener = new Listener();
            // Add returns a new handler instead of changing Empty, so calls are chained and the
            // result is kept.
            var handler = WeakEventHandler<EventArgs>.Empty.Add(OnStaticEvent).Add(listener.OnEvent);
            handler.Invoke(this, EventArgs.Empty);
            // Remove also returns a new handler, so it must be assigned back. The second Invoke
            // then reaches only the listener: the static handler ran once and the listener twice.
            handler = handler.Remove(OnStaticEvent);
            handler.Invoke(this, EventArgs.Empty);

            Assert.Equal(1, _StaticCalls);
            Assert.Equal(2, listener.Calls);
        }

        [Fact]
        public void BitmapsResizeKeepingAspectAndCompareEveryPixelOfPaddedRows()
        {
            using (var source = new Bitmap(400, 200))
            using (var resized = source.Resize(100, 100, true))
                Assert.Equal(new Size(100, 50), resized.Size);

            // At 24 bits per pixel a row of 3 pixels takes 9 bytes, and GDI+ pads rows to a
            // multiple of 4. Changing the last pixel of the last row checks that the comparison
            // reaches the end of the data.
            using (var first = new Bitmap(3, 2, PixelFormat.Format24bppRgb))
            using (var second = new Bitmap(3, 2, PixelFormat.Format24bppRgb))
            {
                Assert.True(ImageExtensions.CompareBitmaps(first, second));
                second.SetPixel(2, 1, Color.Red);
                Assert.False(ImageExtensions.CompareBitmaps(first, second));
            }
        }
    }
}
