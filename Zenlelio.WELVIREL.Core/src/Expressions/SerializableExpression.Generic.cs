/*
 * Base class for round-tripping one kind of expression node through XML. Writing adds an
 * "Expression" child holding the node's ExpressionInfo, then lets the subclass append its own data
 * inside that child. Reading gets that info back and passes it to the subclass's Deserialize
 * override, whose result becomes Expression. One constructor wraps an existing node for writing;
 * the other takes a context for reading.
 */
using System.Linq.Expressions;
using System.Xml;
using System.Xml.XPath;

namespace Zenlelio.WELVIREL.Expressions
{
    public abstract class SerializableExpression<TExpression> : IXMLSerializable where TExpression : Expression
    {
        public SerializableExpression(TExpression expression)
        {
            Expression = expression;
        }

        /// <summary>
        /// Expression stays null until DeserializeData fills it.
        /// </summary>
        protected SerializableExpression(DeserializationContext context)
        {
            Context = context;
        }

        public TExpression Expression { get; protected set; }

        protected DeserializationContext Context { get; private set; }

        protected virtual void Serialize(XmlElement e, XmlSerializer serializer)
        { }

        /// <summary>
        /// Returns null so that overrides can fall back to it when the child elements they expect
        /// are missing.
        /// </summary>
        protected virtual TExpression Deserialize(XmlElement e, XmlDeserializer deserializer, ExpressionInfo info)
        {
            return null;
        }

        void IXMLSerializable.SerializeData(XmlElement e, XmlSerializer serializer)
        {            
            var expressionElement = serializer.AppendElement(e, "Expression");
            ExpressionInfo.FromExpression(Expression).SerializeData(expressionElement, serializer);
            Serialize(expressionElement, serializer);
        }

        void IXMLSerializable.DeserializeData(XmlElement e, XmlDeserializer deserializer)
        {
            // Without an Expression child, Expression is left as it was.
            var expressionElement = e["Expression"];
            if (expressionElement != null)
            {
                var info = ExpressionInfo.Deserialize(expressionElement, deserializer);
                if (info != null)
                {
                    Expression = Deserialize(expressionElement, deserializer, info);
                }
            }
        }        
    }
}
