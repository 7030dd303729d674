using System;
using System.Linq.Expressions;
using System.Xml;
using Zenlelio.WELVIREL.Reflection;

namespace Zenlelio.WELVIREL.Expressions
{
	/// <summary>
	/// Alias used for the type name written to XML.
	/// </summary>
	[TypeAlias("LambdaExpression")]
	public class SerializableLambdaExpression<TDelegate> : SerializableExpression<Expression<TDelegate>>, IXMLSerializable
	{
		#region ctors

		/// <summary>
		/// Fixed default ctor
		/// </summary>
		public SerializableLambdaExpression()
            : base((DeserializationContext)null)
		{

		}

		/// <summary>
		/// Extended ctor
		/// ! IMPORTANT NOTE from base class !
		/// Note that the base ctor will not call this type's SerializeData member routine,
		/// but discretely serialize the specifically provided function.
		/// </summary>
		/// <param name="lambdaExpression"></param>
		public SerializableLambdaExpression(Expression<TDelegate> lambdaExpression)
            : base(lambdaExpression)
		{
		}

		#endregion

		#region Serialization

		/// <summary>
		/// This method handles the actual serialization based on the prepared source object.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="serializer"></param>
		public void SerializeData(XmlElement e, XmlSerializer serializer)
		{
            Serialize(e, serializer);
		}

        public void DeserializeData(XmlElement e, XmlDeserializer deserializer)
        {
            // No header info is available at this level, so null is passed.
            Expression = Deserialize(e, deserializer, null);
        }

        protected override void Serialize(XmlElement e, XmlSerializer serializer)
        {
            base.Serialize(e, serializer);

            // The delegate type is written on the same element as the body so Deserialize can
            // check it before rebuilding.
            serializer.AppendTypeInfo(e, typeof(TDelegate));
            SerializableExpression body = new SerializableExpression(Expression);
            body.SerializeData(e, serializer);
        }

        protected override Expression<TDelegate> Deserialize(XmlElement e, XmlDeserializer deserializer, ExpressionInfo info)
        {
            // Refuses XML written for a different delegate signature rather than producing a
            // failed cast later.
            if (deserializer.GetTypeFromTypeInfo(e) != typeof(TDelegate))
                throw new InvalidOperationException("the type of the serialized expression is different to TDelegate");
            SerializableExpression serializable = new SerializableExpression();
            serializable.DeserializeData(e, deserializer);
            // Throws InvalidCastException if the stored expression is not a lambda of this
            // delegate type.
            return (Expression<TDelegate>)serializable.Expression;
        }

		#endregion
	}
}
