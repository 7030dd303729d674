/*
 * Converts LINQ expression trees to XML and back by handing each node to a nested serializer
 * chosen by the node's CLR class. The table from class to serializer is built once by reflection
 * over the nested concrete classes. Lookup climbs the base-class chain, so internal subclasses of,
 * say, BinaryExpression reach that entry. Writing recurses through new SerializableExpression
 * instances for child nodes. Reading makes two passes over the same element: first only the
 * ExpressionInfo is read to learn the node class, then the matching serializer rebuilds the node,
 * sharing a DeserializationContext so equal parameter names map to one object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml;
using Zenlelio.WELVIREL.Expressions.Extensions;
using Zenlelio.WELVIREL.Reflection;

namespace Zenlelio.WELVIREL.Expressions
{
    /// <summary>
    /// This class extends the base class to be serializable in XML.
    /// </summary>
    public class SerializableExpression : SerializableExpression<Expression>, IXMLSerializable
    {
        #region ctors

        /// <summary>
        /// Fixed default ctor
        /// </summary>
        public SerializableExpression()
            : this(new DeserializationContext())
        {
            
        }

        /// <summary>
        /// Extended ctor
        /// ! IMPORTANT NOTE from base class !
        /// Note that the base ctor will not call this type's SerializeData member routine,
        /// but discretely serialize the specifically provided expressions.
        /// </summary>
        /// <param name="expression"></param>
        public SerializableExpression(Expression expression)
            : base(expression)
        {
        }

        /// <summary>
        /// Nested serializers use this to read child nodes with the context they share, so
        /// parameter references in sibling and child nodes resolve to the same objects.
        /// </summary>
        internal SerializableExpression(DeserializationContext context)
            : base(context)
        {
        }

        #endregion

        #region expression mapping

        /// <summary>
        /// Maps an expression node class, e.g. BinaryExpression, to the nested class that
        /// serializes it. It is filled once during static initialization.
        /// </summary>
        private static readonly Dictionary<Type, Type> _TypeMappingTable = InitializeTypeMapping();

        private static Dictionary<Type, Type> InitializeTypeMapping()
        {
            Dictionary<Type, Type> mapping = new Dictionary<Type, Type>();

            // Only non-public, concrete nested classes are scanned, and each is keyed by the first
            // generic argument of its base class. SerializableBinaryExpression, which derives from
            // SerializableExpressionBase<BinaryExpression>, lands under BinaryExpression.
            // InfoExpression derives from the non-generic Expression and is skipped.
            foreach (Type type in typeof(SerializableExpression).GetNestedTypes(BindingFlags.NonPublic).Where(type => type.IsClass && !type.IsAbstract))
                if (type.BaseType.GetGenericArguments().Length > 0)
                {
                    var expressionType = type.BaseType.GetGenericArguments()[0];
                    // Add throws on a second serializer for the same node class, which would fail
                    // this type's static initialization.
                    mapping.Add(expressionType, type);
                }

            return mapping;
        }

        /// <summary>
        /// The chosen class is built through its constructor that takes the node, so every mapped
        /// serializer used for writing needs one.
        /// </summary>
        private static ISerializableExpression ToSerializable(Expression expression)
        {
            Type type;
            if (TryGetSerializableType(expression.GetType(), out type))
                return (ISerializableExpression)Activator.CreateInstance(type, expression);

            return null;
        }

        /// <summary>
        /// Tries the exact class first, then each base in turn. A node whose runtime class is
        /// Expression&lt;Func&lt;int&gt;&gt; has no entry of its own and matches LambdaExpression
        /// one step up. When the chain runs out, it throws NotImplementedException naming the
        /// original class rather than returning false.
        /// </summary>
        private static bool TryGetSerializableType(Type expressionType, out Type type)
        {
            Type requestedType = expressionType;
            while(expressionType!=null)
            {
                if (_TypeMappingTable.TryGetValue(expressionType, out type))
                    return true;
                expressionType = expressionType.BaseType;
            }
            throw new NotImplementedException(string.Format("there's no serializable equivalent for {0}", requestedType));
        }

        #endregion

        /// <summary>
        /// Lets the outer class read the rebuilt node from any serializer without knowing that
        /// serializer's generic node type.
        /// </summary>
        interface ISerializableExpression : IXMLSerializable
        {
            Expression Expression { get; }
        }

        /// <summary>
        /// For a non-null constant, what gets recorded is the runtime class of its value, not the
        /// node's declared Type.
        /// </summary>
        class SerializableConstantExpression : SerializableExpressionBase<ConstantExpression>
        {
            public SerializableConstantExpression(ConstantExpression expression) : base(expression)
            {
            }

            public SerializableConstantExpression(DeserializationContext context) : base(context)
            {
            }

            protected override void Serialize(XmlElement e, XmlSerializer serializer)
            {
                base.Serialize(e, serializer);
                // A null constant writes only its declared type, under Null instead of Value.
                if (Expression.Value == null)
                {
                    serializer.AppendTypeInfo(serializer.AppendElement(e, "Null"), Expression.Type);
                    return;
                }
                // A constant of declared type object holding 5 records Int32 here, and reading
                // then rebuilds an Int32-typed constant.
                Type type = Expression.Value.GetType();

                var valueElement = serializer.AppendElement(e, "Value");
                serializer.AppendTypeInfo(valueElement, type);
                StringConverter converter;
                
                // Known core types are written as text; any other value is written only if it
                // implements IXMLSerializable, and one that does neither is refused.
                if (CoreTypeStringConverters.StringConverter.TryGetValue(type, out converter))
                {
                    valueElement.InnerText = converter.ToString(Expression.Value);
                }
                else
                {
                    IXMLSerializable xmlSerializableValue = Expression.Value as IXMLSerializable;
                    if (xmlSerializableValue != null)
                    {
                        var serializableObjectElement = serializer.AppendElement(valueElement, "SerializableObject");
                        xmlSerializableValue.SerializeData(serializableObjectElement, serializer);
                    }
                    else
                    {
                        throw new NotImplementedException(string.Format("there's no serializable equivalent for {0}", type));
                    }
                }
            }

            protected override ConstantExpression Deserialize(XmlElement e, XmlDeserializer deserializer,
                                                              ExpressionInfo info)
            {
                // A Value element takes precedence over a Null element; when neither is present,
                // the base returns null.
                XmlElement valueElement = e["Value"];

                if (valueElement != null)
                {
                    object value = null;

                    Type valueType = deserializer.GetTypeFromTypeInfo(valueElement);

                    StringConverter converter;

                    // The converter lookup uses the type named in the Value element's type info,
                    // which is what Serialize recorded.
                    if (CoreTypeStringConverters.StringConverter.TryGetValue(valueType, out converter))
                    {
                        value = converter.FromString(valueElement.InnerText);
                    }
                    else
                    {
                        var serializableObjectElement = valueElement["SerializableObject"];
                        if (serializableObjectElement != null)
                        {
                            // The value's class needs a public parameterless constructor. When the
                            // type has neither a converter nor a SerializableObject child, value
                            // stays null.
                            value = Activator.CreateInstance(valueType);
                            IXMLSerializable valueSerialized = value as IXMLSerializable;
                            if (valueSerialized != null)
                            {
                                valueSerialized.DeserializeData(serializableObjectElement, deserializer);
                            }
                        }
                    }

                    // With no declared type given, the constant's Type is the value's runtime
                    // class, or object when value is null.
                    return System.Linq.Expressions.Expression.Constant(value);
                }

                XmlElement nullElement = e["Null"];
                if (nullElement != null)
                {
                    // Keeps the declared type for a null, so a null string constant stays
                    // string-typed.
                    return System.Linq.Expressions.Expression.Constant(null, deserializer.GetTypeFromTypeInfo(nullElement));
                }

                return base.Deserialize(e, deserializer, info);
            }
        }

        /// <summary>
        /// A parameter is written as its type plus its name and read back by name through the
        /// shared context. Every occurrence of a name within one context therefore yields the same
        /// ParameterExpression, which an expression tree needs for references to bind to its
        /// parameters.
        /// </summary>
        class SerializableParameterExpression : SerializableExpressionBase<ParameterExpression>
        {
            public SerializableParameterExpression(DeserializationContext context)
                : base(context)
            {
            }

            public SerializableParameterExpression(ParameterExpression expression) : base(expression)
            {
            }

            protected override void Serialize(XmlElement e, XmlSerializer serializer)
            {
                base.Serialize(e, serializer);
                var parameter = serializer.AppendElement(e, "Parameter");
                serializer.AppendTypeInfo(parameter, Expression.Type);
                serializer.Append(parameter, "Name", Expression.Name);
            }

            protected override ParameterExpression Deserialize(XmlElement e, XmlDeserializer deserializer, ExpressionInfo info)
            {
                XmlElement parameter = e["Parameter"];
                if (parameter != null)
                {
                    var name = deserializer.Get<string>(parameter, "Name", string.Empty);
                    if (!string.IsNullOrEmpty(name))
                    {
                        ParameterExpression value;
                        // The first occurrence of a name wins; the type recorded on later
                        // occurrences is not read.
                        if (Context.TryGetParameter(name, out value))
                            return value;

                        var parameterType = deserializer.GetTypeFromTypeInfo(parameter);
                        if (parameterType != null)
                        {
                            value = System.Linq.Expressions.Expression.Parameter(parameterType, name);
                            // Registers the new parameter so later nodes in this context, and the
                            // enclosing lambda's parameter list, reuse this same object.
                            Context[name] = value;
                            return value;
                        }
                    }
                }

                // A missing Parameter element, an empty name or an unresolved type all end in
                // null.
                return base.Deserialize(e, deserializer, info);
            }
        }

        class SerializableMemberExpression : SerializableExpressionBase<MemberExpression>
        {
            public SerializableMemberExpression(DeserializationContext context)
                : base(context)
            {
            }

            public SerializableMemberExpression(MemberExpression expression)
                : base(expression)
            {
            }

            protected override void Serialize(XmlElement e, XmlSerializer serializer)
            {
                base.Serialize(e, serializer);

                // Both the operand and the member go inside Expression.Operand; the Member element
                // is a child of it, not a sibling.
                XmlElement operandElement = serializer.AppendElement(e, "Expression.Operand");
                SerializableExpression operand = new SerializableExpression(Expression.Expression);
                // A static member has no target, and then only the member is written.
                if (operand.Expression != null)
                    operand.SerializeData(operandElement, serializer);

                XmlElement member = serializer.AppendElement(operandElement, "Member");
                SerializableMemberInfo serializableMember = new SerializableMemberInfo(Expression.Member);
                serializableMember.SerializeData(member, serializer);
            }

            protected override MemberExpression Deserialize(XmlElement e, XmlDeserializer deserializer,
                                                            ExpressionInfo info)
            {
                XmlElement operandElement = e["Expression.Operand"];
                if (operandElement != null)
                {
                    // Shares this context so that a parameter used as the target resolves to the
                    // same object as elsewhere in the tree.
                    SerializableExpression operand = new SerializableExpression(Context);
                    // With no Expression child, operand.Expression stays null and MakeMemberAccess
                    // builds a static member access.
                    if (operandElement["Expression"] != null)
                        operand.DeserializeData(operandElement, deserializer);

                    XmlElement member = (XmlElement)operandElement["Member"];
                    if (member != null)
                    {
                        MemberInfo memberInfo = SerializableMemberInfo.Deserialize(member, deserializer);

                        return System.Linq.Expressions.Expression.MakeMemberAccess(operand.Expression, memberInfo);
                    }
                }

                return base.Deserialize(e, deserializer, info);
            }
        }

        class SerializableBinaryExpression : SerializableExpressionBase<BinaryExpression>
        {
            public SerializableBinaryExpression(DeserializationContext context)
                : base(context)
            {
            }

            public SerializableBinaryExpression(BinaryExpression expression)
                : base(expression)
            {
            }

            protected override void Serialize(XmlElement e, XmlSerializer serializer)
            {
                base.Serialize(e, serializer);

                XmlElement leftElement = serializer.AppendElement(e, "Expression.Left");
                SerializableExpression left = new SerializableExpression(Expression.Left);
                left.SerializeData(leftElement, serializer);

                XmlElement rightElement = serializer.AppendElement(e, "Expression.Right");
                SerializableExpression right = new SerializableExpression(Expression.Right);
                right.SerializeData(rightElement, serializer);
            }

            protected override BinaryExpression Deserialize(XmlElement e, XmlDeserializer deserializer,
                                                             ExpressionInfo info)
            {
                XmlElement leftElement = e["Expression.Left"];
                if (leftElement != null)
                {
                    // Both sides share the context, so a parameter appearing on the left and on
                    // the right is one object.
                    SerializableExpression left = new SerializableExpression(Context);
                    left.DeserializeData(leftElement, deserializer);

                    XmlElement rightElement = e["Expression.Right"];
                    if (rightElement != null)
                    {
                        SerializableExpression right = new SerializableExpression(Context);
                        right.DeserializeData(rightElement, deserializer);

                        // MakeBinary chooses the operator from Operation and the operand types,
                        // e.g. Add with two Int32 operands gives an Int32 addition. Operation must
                        // be present in the info.
                        return System.Linq.Expressions.Expression.MakeBinary(info.Operation.Value, left.Expression,
                                                     right.Expression);
                    }
                }

                // If either side's element is missing, the base returns null.
                return base.Deserialize(e, deserializer, info);
            }
        }

        class SerializableLambdaExpression : SerializableExpressionBase<LambdaExpression>
        {
            public SerializableLambdaExpression(DeserializationContext context)
                : base(context)
            {
            }

            public SerializableLambdaExpression(LambdaExpression expression)
                : base(expression)
            {
            }

            protected override void Serialize(XmlElement e, XmlSerializer serializer)
            {
                base.Serialize(e, serializer);

                // A lambda without parameters writes no Parameters element.
                if (Expression.Parameters.Count > 0)
                {
                    var parameters = serializer.AppendElement(e, "Parameters");
                    foreach (ParameterExpression parameterExpression in Expression.Parameters)
                    {
                        XmlElement parameter = serializer.AppendElement(parameters, "Parameter");
                        // Each parameter is written as a full node in its own Parameter element,
                        // so reading can send it through the normal dispatch.
                        SerializableExpression parameterSerializable = new SerializableExpression(parameterExpression);
                        parameterSerializable.SerializeData(parameter, serializer);
                    }
                }

                var bodyElement = serializer.AppendElement(e, "Body");
                SerializableExpression body = new SerializableExpression(Expression.Body);
                body.SerializeData(bodyElement, serializer);
            }

            protected override LambdaExpression Deserialize(XmlElement e, XmlDeserializer deserializer, ExpressionInfo info)
            {
                // Each lambda gets a fresh context, so parameter names resolve only within this
                // lambda's Parameters and Body. The lambda's parameter list is taken from this
                // context afterwards.
                DeserializationContext deserializationContext = new DeserializationContext();
                
                XmlElement parametersElement = e["Parameters"];
                if (parametersElement!=null)
                {
                    // Reading the parameters first registers them, so references in the body reuse
                    // these objects instead of creating new ones.
                    foreach (XmlElement parameter in parametersElement.ChildNodes)
                    {
                        SerializableExpression parameterSerializable = new SerializableExpression(deserializationContext);
                        parameterSerializable.DeserializeData(parameter, deserializer);
                    }
                }

                XmlElement bodyElement = e["Body"];
                if (bodyElement!=null)
                {
                    // A parameter name first met in the body is also added to this context, and so
                    // it also becomes a parameter of the lambda.
                    SerializableExpression body = new SerializableExpression(deserializationContext);
                    body.DeserializeData(bodyElement, deserializer);

                    // The lambda's own type, Expression<TDelegate>, names its delegate type.
                    return System.Linq.Expressions.Expression.Lambda(info.Type.GetGenericArguments()[0], body.Expression, deserializationContext.Parameters.ToArray());
                }

                // Without a Body element, the base returns null.
                return base.Deserialize(e, deserializer, info);
            }
        }

        /// <summary>
        /// Every concrete serializer derives from this. Each needs both a node-taking and a
        /// context-taking constructor, because ToSerializable and DeserializeData create them
        /// through Activator with one or the other.
        /// </summary>
        abstract class SerializableExpressionBase<TExpression> : SerializableExpression<TExpression>, ISerializableExpression
            where TExpression : Expression
        {
            public SerializableExpressionBase(DeserializationContext context)
                : base(context)
            {
            }

            public SerializableExpressionBase(TExpression expression)
                : base(expression)
            {
            }

            Expression ISerializableExpression.Expression
            {
                get { return Expression; }
            }
        }

        /// <summary>
        /// A placeholder node that only carries an ExpressionInfo, so the reading logic of
        /// SerializableExpression&lt;T&gt; can be reused to read just the info block.
        /// </summary>
        class InfoExpression : Expression
        {
            public InfoExpression(ExpressionInfo info)
            {
                Info = info;
            }

            public ExpressionInfo Info { get; private set; }

            /// <summary>
            /// Fixed values: this node only carries Info and is not placed into a tree here.
            /// </summary>
            public override ExpressionType NodeType
            {
                get { return ExpressionType.New; }
            }

            public override Type Type
            {
                get { return typeof (object); }
            }
        }

        /// <summary>
        /// Reads only the info block of the Expression element and ignores the node body; it serves
        /// the first pass of DeserializeData.
        /// </summary>
        class SerializableInfoExpression : SerializableExpression<InfoExpression>
        {
            /// <summary>
            /// The cast selects the context constructor, because a bare null would be ambiguous
            /// between the two constructors. No context is needed, since nothing is rebuilt.
            /// </summary>
            public SerializableInfoExpression()
                : base((DeserializationContext)null)
            {
                
            }

            protected override InfoExpression Deserialize(XmlElement e, XmlDeserializer deserializer, ExpressionInfo info)
            {
                // The base DeserializeData has already read info; this only wraps it.
                return new InfoExpression(info);
            }

        }
        #region Serialization

        /// <summary>
        /// This method handles the actual serialization based on the prepared source object.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="serializer"></param>
        public void SerializeData(XmlElement e, XmlSerializer serializer)
        {
            // The serializer's base adds one Expression child under e holding the node's info,
            // then writes the node's own data inside that child.
            var serializable = ToSerializable(Expression);
            serializable.SerializeData(e, serializer);
        }

        public void DeserializeData(XmlElement e, XmlDeserializer deserializer)
        {
            Type serializableType;
            // First pass: reads only the info from e's Expression child to learn the node's class.
            var info = Deserialize(e, deserializer);

            if (TryGetSerializableType(info.Type, out serializableType))
            {
                // Second pass: the matched serializer reads the same element again, using this
                // instance's context so parameters are shared with the caller.
                ISerializableExpression serializable = (ISerializableExpression)Activator.CreateInstance(serializableType, Context);
                serializable.DeserializeData(e, deserializer);
                Expression = serializable.Expression;
            }
        }

        static ExpressionInfo Deserialize(XmlElement e, XmlDeserializer deserializer)
        {
             SerializableInfoExpression serializable = new SerializableInfoExpression();
            ((IXMLSerializable) serializable).DeserializeData(e, deserializer);
            return serializable.Expression.Info;
        }

        #endregion
    }
}
