/*
 * Tests XML persistence: typed values and objects written through a file writer and read back, a
 * streamed element writer and reader, a property bag with inheritance, change events, cloning and
 * serialization, type-name formatting and parsing with aliases, and lambda expressions written to
 * XML and compiled again. The nested types are fixtures: an enum with aliases, a plain
 * [Serializable] class, a type with its own serialization and two type aliases, and Probe classes
 * built on ExtendableObject with registered properties. Temporary folders are removed in finally
 * blocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;
using Xunit;
using Zenlelio.WELVIREL.Expressions;
using Zenlelio.WELVIREL.Math;
using Zenlelio.WELVIREL.Reflection;

namespace Zenlelio.WELVIREL.Tests.Core
{
    public class XmlSerializationTests
    {
        /// <summary>
        /// The alias is what gets written: the file contains kind="optical" rather than the member
        /// name.
        /// </summary>
        public enum ProbeKind { [EnumAlias("tactile")] Tactile, [EnumAlias("optical")] Optical }

        [Serializable]
        public class Calibration
        {
            public string Operator;
            public double Radius;
        }

        [TypeAlias("probe-tip", "tip")]
        public class Tip : IXMLSerializable
        {
            public string Name;
            public double Length;

            /// <summary>
            /// The name is stored under "id", and DeserializeData reads it back under the same key.
            /// </summary>
            public void SerializeData(XmlElement e, XmlSerializer serializer)
            {
                serializer.Append(e, "id", Name);
                serializer.Append(e, "length", Length);
            }

            public void DeserializeData(XmlElement e, XmlDeserializer deserializer)
            {
                // The cast on null selects the string overload, and null is the result when the
                // entry is missing.
                Name = deserializer.Get(e, "id", (string)null);
                Length = deserializer.Get(e, "length", 0.0);
            }
        }

        public class Probe : ExtendableObject, IXMLSerializable
        {
            /// <summary>
            /// Register takes the value type, the owning type, a name, a default value and
            /// metadata. Diameter inherits from the owner chain, and Scratch is marked as not
            /// persistent.
            /// </summary>
            public static readonly Property NameProperty = Property.Register<string, Probe>("Name", "none", new PropertyMetadata());
            public static readonly Property DiameterProperty = Property.Register<double, Probe>("Diameter", 1.0, new PropertyMetadata(inherits: true));
            public static readonly Property TipProperty = Property.Register<Tip, Probe>("Tip", null, new PropertyMetadata());
            public static readonly Property ScratchProperty = Property.Register<int, Probe>("Scratch", 0, new PropertyMetadata(persistent: false));

            public Probe Owner;

            /// <summary>
            /// Inherited values are looked up through this owner.
            /// </summary>
            protected override ExtendableObject ExtendableObjectOwner => Owner;

            public void SerializeData(XmlElement e, XmlSerializer serializer) => SerializeProperties(e, serializer);

            public void DeserializeData(XmlElement e, XmlDeserializer deserializer) => DeserializeProperties(e, deserializer);
        }

        public class StylusProbe : Probe
        {
            public static readonly Property StylusProperty = Property.Register<string, StylusProbe>("Stylus", "", new PropertyMetadata());
        }

        [Fact]
        public void ValuesAndObjectsRoundTripThroughXmlFileAndElementStream()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var file = Path.Combine(folder, "plan.xml");
                var image = new Bitmap(2, 2);
                image.SetPixel(1, 0, Color.FromArgb(255, 10, 20, 30));
                // Opens a file with root element "Plan" and root attribute "MeasurementPlan". The
                // document is written when the writer is disposed.
                using (var writer = new XMLFileWriter(file, "Plan", "MeasurementPlan"))
                {
                    var s = writer.Serializer;
                    // Append writes an attribute, as the kind="optical" check below shows;
                    // AppendElement writes a child element.
                    s.Append(writer.RootNode, "speed", 12.5);
                    s.Append(writer.RootNode, "kind", ProbeKind.Optical);
                    s.AppendElement(writer.RootNode, "origin", new Position(1.5, -2, 3e-4));
                    s.AppendElement(writer.RootNode, "image", image);
                    s.AppendElement(writer.RootNode, "calibration", new Calibration { Operator = "Ann", Radius = 2.25 });
                    s.AppendElement(writer.RootNode, "steps", new[] { 3, 1, 2 }.AsEnumerable());
                    var tipElement = s.AppendElement(writer.RootNode, "Tip");
                    var tip = new Tip { Name = "M2", Length = 40 };
                    // The type info is written first and the data after it. Reading does the
                    // reverse: it creates the object from the type info and then deserializes its
                    // data.
                    s.AppendTypeInfo(tipElement, tip);
                    tip.SerializeData(tipElement, s);
                }

                Assert.Contains("kind=\"optical\"", File.ReadAllText(file));
                using (var reader = new XMLFileReader(file, "Plan"))
                {
                    var d = reader.Deserializer;
                    var root = reader.RootNode;
                    Assert.Equal("MeasurementPlan", reader.RootAttribute);
                    // The reader exposes the product name and version that the writer stamped into
                    // the file.
                    Assert.Equal(VersionInfo.ApplicationName, d.SourceProduct);
                    Assert.Equal(VersionInfo.ApplicationVersion, d.SourceVersion);
                    Assert.Equal(12.5, d.Get(root, "speed", 0.0));
                    Assert.Equal(ProbeKind.Optical, d.Get(root, "kind", ProbeKind.Tactile));
                    // The third argument is the default returned when the element is missing.
                    Assert.Equal(new Position(1.5, -2, 3e-4), d.GetElement(root, "origin", new Position(0, 0, 0)));
                    Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), d.GetElement(root, "image", (Bitmap)null).GetPixel(1, 0).ToArgb());
                    var calibration = d.GetElement(root, "calibration", (Calibration)null);
                    Assert.Equal("Ann", calibration.Operator);
                    Assert.Equal(2.25, calibration.Radius);
                    Assert.Equal(new[] { 3, 1, 2 }, d.GetElement(root, "steps", Enumerable.Empty<int>()));
                    var tip = d.GetObjectFromTypeInfo<Tip>(root["Tip"]);
                    tip.DeserializeData(root["Tip"], d);
                    Assert.Equal("M2", tip.Name);
                    Assert.Equal(40.0, tip.Length);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }

            var stream = new MemoryStream();
            using (var writer = new XmlElementStreamWriter(stream, "Scan", "Points"))
            {
                for (int i = 0; i < 2; i++)
                {
                    // Each WriteElement returns a scope, and disposing that scope closes the
                    // element.
                    using (var point = writer.WriteElement("Point"))
                    {
                        point.Append("index", i);
                        point.WriteBase64(new byte[] { (byte)i, 255, 7 }, 0, 3);
                    }
                }
            }
            // The stream is rewound so the reader starts at the beginning of what was written.
            stream.Position = 0;
            using (var reader = new XmlElementStreamReader(stream, "Scan"))
            {
                Assert.Equal("Points", reader.RootAttribute);
                Assert.Equal(VersionInfo.ApplicationVersion, reader.SourceVersion);
                var points = new List<string>();
                // Enumerating the reader yields the elements in the order they were written.
                foreach (var point in reader)
                {
                    var buffer = new byte[8];
                    var index = point.Get("index", -1);
                    // The buffer holds 8 bytes but only 3 were written, so count limits what is
                    // used.
                    int count = point.ReadElementContentAsBase64(buffer, 0, buffer.Length);
                    points.Add(index + ":" + string.Join(",", buffer.Take(count)));
                }
                Assert.Equal(new[] { "0:0,255,7", "1:1,255,7" }, points);
            }
        }

        [Fact]
        public void XmlFileWriterFlushThenDisposeLeavesOneDocument()
        {
            var stream = new MemoryStream();
            using (var writer = new XMLFileWriter(stream, "Plan"))
            {
                writer.Serializer.AppendElement(writer.RootNode, "first", 1);
                // Flushing in the middle must not close the document: the later element still ends
                // up in the same single root.
                writer.Flush();
                writer.Serializer.AppendElement(writer.RootNode, "second", 2);
            }

            var document = new XmlDocument();
            // ToArray still works after a MemoryStream has been closed.
            document.Load(new MemoryStream(stream.ToArray()));
            Assert.Equal(new[] { "first", "second" }, document.DocumentElement.ChildNodes.Cast<XmlNode>().Select(n => n.Name));
        }

        [Fact]
        public void PropertyBagSetsInheritsNotifiesAndRoundTrips()
        {
            var owner = new Probe();
            var probe = new Probe { Owner = owner };
            var events = new List<string>();
            // The handlers read the current value: "changing" shows the old value and "changed"
            // the new one.
            probe.ValueChanging += (s, e) => events.Add("changing " + e.Property.Name + " " + probe.GetValue(e.Property));
            probe.ValueChanged += (s, e) => events.Add("changed " + e.Property.Name + " " + probe.GetValue(e.Property));

            Assert.Equal("none", probe.GetValue<string>(Probe.NameProperty));
            owner.SetValue(Probe.DiameterProperty, 3.0);
            owner.SetValue(Probe.NameProperty, "owner");
            Assert.Equal(3.0, probe.GetValue<double>(Probe.DiameterProperty));
            // Name does not inherit, so the owner's "owner" is not seen and the default "none"
            // stays.
            Assert.Equal("none", probe.GetValue<string>(Probe.NameProperty));
            // With no local value, GetLocalValue returns the UnsetValue sentinel and the typed
            // overload returns 0.0.
            Assert.Same(ExtendableObject.Property.UnsetValue, probe.GetLocalValue(Probe.DiameterProperty));
            Assert.Equal(0.0, probe.GetLocalValue<double>(Probe.DiameterProperty));

            probe.SetValue(Probe.NameProperty, "P1");
            // Setting the same value again raises no events.
            probe.SetValue(Probe.NameProperty, "P1");
            probe.SetValue(Probe.DiameterProperty, 5.0);
            probe.SetValue(Probe.ScratchProperty, 9);
            probe.SetValue(Probe.TipProperty, new Tip { Name = "M3", Length = 20 });
            Assert.Equal(new[] { "changing Name none", "changed Name P1" }, events.Take(2));
            // Name, Diameter, Scratch and Tip each raise one changing and one changed event, which
            // makes 8.
            Assert.Equal(8, events.Count);

            // The clone copies persistent local values only, so Scratch is missing from it.
            var clone = (Probe)CloneOperator.From(typeof(Probe)).Clone(probe);
            Assert.Equal("P1", clone.GetValue<string>(Probe.NameProperty));
            Assert.Equal(5.0, clone.GetValue<double>(Probe.DiameterProperty));
            Assert.Equal("M3", clone.GetValue<Tip>(Probe.TipProperty).Name);
            Assert.False(clone.HasLocalValue(Probe.ScratchProperty));

            // Clearing the local value falls back to the owner's 3.0 and raises a change with that
            // new effective value.
            probe.ClearLocalValue(Probe.DiameterProperty);
            Assert.Equal(3.0, probe.GetValue<double>(Probe.DiameterProperty));
            Assert.Equal("changed Diameter 3", events.Last());

            // A subclass with properties of its own still finds those of its base.
            var stylus = new StylusProbe();
            stylus.SetValue(Probe.ScratchProperty, 9);
            stylus.SetValue(StylusProbe.StylusProperty, "S1");
            // Every entry, including those of properties declared on the base class, carries a
            // non-null property.
            Assert.All(stylus.Entries, entry => Assert.NotNull(entry.Item1));
            var document = new XmlDocument();
            var element = (XmlElement)document.AppendChild(document.CreateElement("Root"));
            stylus.SerializeData(element, new XmlSerializer());
            Assert.Contains("S1", element.OuterXml);
            // The non-persistent Scratch property is left out of the XML.
            Assert.DoesNotContain("Scratch", element.OuterXml);
        }

        [Fact]
        public void TypeNamesRoundTripForPlainGenericAndAliasedTypes()
        {
            // Covers plain types, a generic type, a nested generic type with two arguments, and a
            // type that has aliases, all without a resolver.
            foreach (var type in new[] { typeof(int), typeof(Position), typeof(List<int>), typeof(List<KeyValuePair<string, Guid>>), typeof(Tip) })
                Assert.Equal(type, TypeName.Parse(type.ToTypeName()));
            // Generic arguments appear in double brackets without assembly names.
            Assert.Equal("System.Collections.Generic.List`1[[System.Int32]]", typeof(List<int>).ToTypeName());

            var aliases = new MetadataTypeNameResolving(Metadata.Load(typeof(Tip).Assembly));
            // The alias resolvers come first, so for Tip the alias wins over the full type name.
            var names = TypeNameResolver.Concat(aliases, TypeNameResolver.Default);
            var types = TypeResolver.Concat(aliases, TypeResolver.Default);
            Assert.Equal("probe-tip", typeof(Tip).ToTypeName(names));
            Assert.Equal("System.Collections.Generic.List`1[[probe-tip]]", typeof(List<Tip>).ToTypeName(names));
            Assert.Equal(typeof(List<Tip>), TypeName.Parse("System.Collections.Generic.List`1[[tip]]", types));

            // A resolver backed only by a dictionary maps "pos" to Position.
            var dictionary = TypeResolver.Create(new Dictionary<string, Type> { { "pos", typeof(Position) } });
            Assert.True(TypeName.TryParse("pos", dictionary, out var position));
            Assert.Equal(typeof(Position), position);
            // List`1 takes one type argument, so a name with two does not parse.
            Assert.False(TypeName.TryParse("System.Collections.Generic.List`1[[System.Int32],[System.Int32]]", out _));
            Assert.False(TypeName.TryParse("No.Such.Type", out _));
            // A malformed name throws FormatException, while an unknown but well-formed name only
            // makes TryParse return false.
            Assert.Throws<FormatException>(() => TypeName.Parse("System.Int32]"));
        }

        [Fact]
        public void LambdaExpressionsRoundTripThroughXmlAndRun()
        {
            Expression<Func<int, int>> polynomial = x => x * 3 + 1;
            Expression<Func<string, int>> length = s => s.Length - 2;

            var first = RoundTrip(polynomial).Compile();
            var second = RoundTrip(length).Compile();

            // x * 3 + 1 maps 0, 1, 5 and -2 to 1, 4, 16 and -5.
            Assert.Equal(new[] { 1, 4, 16, -5 }, new[] { 0, 1, 5, -2 }.Select(first));
            // The lengths are 3 and 6, and subtracting 2 gives 1 and 4.
            Assert.Equal(new[] { 1, 4 }, new[] { "abc", "probes" }.Select(second));

            // A null constant and a static field keep their meaning; a value with no written form is refused.
            Expression<Func<string, bool>> blank = s => s == null || s == string.Empty;
            Assert.Equal(new[] { true, true, false }, new[] { null, "", "x" }.Select(RoundTrip(blank).Compile()));
            Assert.Throws<NotImplementedException>(() => RoundTrip<Func<object>>(() => DayOfWeek.Friday));
            // A lambda keeps its delegate type, also where the body's type differs from its result.
            Assert.True(RoundTrip<Predicate<string>>(s => s.Length > 3).Compile()("probe"));
            // The body returns string while the lambda's result type is object.
            Assert.Equal("probe", RoundTrip<Func<string, object>>(s => s).Compile()("probe"));
        }

        private static Expression<TDelegate> RoundTrip<TDelegate>(Expression<TDelegate> expression)
        {
            // Creates a standalone root element to hold the serialized lambda.
            var root = XmlSerializer.CreateRootNode("Lambda");
            new SerializableLambdaExpression<TDelegate>(expression).SerializeData(root, new XmlSerializer());
            // A fresh instance is filled by DeserializeData, so nothing carries over from the
            // writing instance.
            var read = new SerializableLambdaExpression<TDelegate>();
            read.DeserializeData(root, new XmlDeserializer());
            return read.Expression;
        }
    }
}
