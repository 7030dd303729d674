/*
 * Finds PropertyInfo objects from code, either from the accessor method that is running or from a
 * lambda such as x => x.Name. Property<TObject, TProperty> resolves its lambda once, in the
 * constructor, and then offers typed get and set on any TObject. LambdaExpressionExtensions
 * inspects the lambda body for that class, and does the same for lambdas whose body is a method
 * call.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using Zenlelio.WELVIREL.Contracts;

namespace Zenlelio.WELVIREL.Reflection
{
    public abstract class Property
    {
        public static PropertyInfo GetCurrentProperty(MethodBase current)
        {
            // Strips the four-character accessor prefix, so get_Title or set_Title yields Title.
            // It returns null when the declaring type has no instance property with that name.
            return current.DeclaringType.GetProperty(current.Name.Substring(4), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        public static string GetCurrentPropertyName(MethodBase current)
        {
            PropertyInfo property = GetCurrentProperty(current);
            return property != null ? property.Name : string.Empty;
        }
    }

    public abstract class Property<TObject, TProperty> : Property
    {
        private PropertyInfo _PropertyInfo;

        protected abstract Expression<Func<TObject, TProperty>> ObjectProperty { get; }

        public Property()
        {
            // ObjectProperty is called from the base constructor, before the derived constructor
            // body runs, so it must not depend on anything that body sets. A lambda that is not a
            // plain property access throws ArgumentException here.
            _PropertyInfo = ObjectProperty.GetProperty();
        }

        public bool IsReadOnly
        {
            get { return !_PropertyInfo.CanWrite; }
        }

        public TProperty GetValue(TObject obj)
        {
            return (TProperty)_PropertyInfo.GetValue(obj, null);
        }

        public void SetValue(TObject obj, TProperty value)
        {
            // A property without a setter throws InvalidOperationException; callers can check
            // IsReadOnly first.
            if (!_PropertyInfo.CanWrite)
            {
                throw new InvalidOperationException();
            }
            _PropertyInfo.SetValue(obj, value, null);
        }

        public static implicit operator PropertyInfo(Property<TObject, TProperty> property)
        {
            return property._PropertyInfo;
        }
    }

    public static class LambdaExpressionExtensions
    {
        public static PropertyInfo GetProperty(this LambdaExpression expression)
        {
            Contract.Requires<ArgumentNullException>(expression != null);

            PropertyInfo propertyInfo;
            if (!TryGetProperty(expression, out propertyInfo))
            {
                throw new ArgumentException();  
            }
            return propertyInfo;
        }

        public static bool TryGetProperty(this LambdaExpression expression, out PropertyInfo property)
        {
            Contract.Requires<ArgumentNullException>(expression != null);

            // Only a bare member access counts. x => x.Name yields Name, while a field access, or
            // x => (object)x.Count whose body is a conversion, returns false.
            var memberExpression = expression.Body as MemberExpression;
            if (memberExpression != null)
            {
                property = memberExpression.Member as PropertyInfo;
                return property != null;
            }

            property = null;
            return false;
        }

        public static MethodInfo GetMethod(this LambdaExpression expression)
        {
            Contract.Requires<ArgumentNullException>(expression != null);

            MethodInfo methodInfo;
            if (!TryGetMethod(expression, out methodInfo))
            {
                throw new ArgumentException();
            }
            return methodInfo;
        }

        public static bool TryGetMethod(this LambdaExpression expression, out MethodInfo method)
        {
            Contract.Requires<ArgumentNullException>(expression != null);

            // Any call body counts, instance or static; for x => x.ToString() the result is
            // ToString.
            var methodCallExpression = expression.Body as MethodCallExpression;
            if (methodCallExpression != null)
            {
                method = methodCallExpression.Method;
                return true;
            }

            method = null;
            return false;
        }
    }
}
