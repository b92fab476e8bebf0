/*
 * Reads a public property by name through reflection and turns every failure into
 * InvalidOperationException, keeping the original exception as inner.
 */
using System.Globalization;
using System.Reflection;

namespace MsmsImportExport
{
    static class ReflectionHelper
    {
        public static T GetProperty<T>(object target, string propertyName)
        {
            // Type.GetProperty(string) finds only public properties, so a private one counts as
            // not found.
            PropertyInfo property = target.GetType().GetProperty(propertyName);
            if (property == null)
            {
                string message = string.Format(CultureInfo.CurrentCulture, "Expected property '{0}' not found.", propertyName);
                throw new System.InvalidOperationException(message);
            }

            try
            {
                // The cast unboxes exactly, so reading an int property with T as long throws
                // InvalidCastException, which is reported below as a type mismatch.
                return (T)property.GetValue(target, new object[0]);
            }
            catch (System.ArgumentException argex)
            {
                string message = string.Format(CultureInfo.CurrentCulture, "No get method for property '{0}'.", propertyName);
                throw new System.InvalidOperationException(message, argex);
            }
            catch (System.InvalidCastException castex)
            {
                string message = string.Format(CultureInfo.CurrentCulture, "Incorrect type '{0}' expected from property '{1}'.", typeof(T).Name, propertyName);
                throw new System.InvalidOperationException(message, castex);
            }
        }
    }
}
