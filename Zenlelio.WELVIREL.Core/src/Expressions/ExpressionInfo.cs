/*
 * Captures the node kind and the runtime CLR class of an expression node, and round-trips both
 * through one XML element. The serializable expression classes read this first to decide which
 * nested serializer rebuilds the node.
 */
using System;
using System.Linq.Expressions;
using System.Xml;
using System.Xml.XPath;

namespace Zenlelio.WELVIREL.Expressions
{
    public class ExpressionInfo : IXMLSerializable
    {
        private ExpressionInfo(ExpressionType? operation, Type type)
        {
            Operation = operation;
            Type = type;
        }
        
        /// <summary>
        /// Used only by Deserialize, which then fills both properties from XML.
        /// </summary>
        private ExpressionInfo() : this(null, null) { }

        public ExpressionType? Operation { get; private set; }
        
        /// <summary>
        /// The node object's own class, e.g. Expression&lt;Func&lt;int&gt;&gt; for a lambda, not
        /// the type of value the expression produces.
        /// </summary>
        public Type Type { get; private set; }

        public static ExpressionInfo FromExpression(Expression expression)
        {
            return new ExpressionInfo(expression.NodeType, expression.GetType());
        }

        public static ExpressionInfo Deserialize(XmlElement e, XmlDeserializer deserializer)
        {
            var info = new ExpressionInfo();
            info.DeserializeData(e, deserializer);
            return info;
        }

        public void SerializeData(XmlElement e, XmlSerializer serializer)
        {
            serializer.Append(e, "Operation", Operation);
            serializer.AppendTypeInfo(e, Type);
        }

        public void DeserializeData(XmlElement e, XmlDeserializer deserializer)
        {
            // The type comes from the element's type info. Operation is passed as its own default,
            // so it stays null when the element has no Operation entry.
            Type = deserializer.GetTypeFromTypeInfo(e);
            Operation = deserializer.Get(e, "Operation", Operation);
        }
    }
}
