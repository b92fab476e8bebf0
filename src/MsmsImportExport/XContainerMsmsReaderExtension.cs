/*
 * XElement and XContainer extensions used when reading MS/MS XML, in required and optional pairs.
 * Required lookups throw InvalidOperationException naming what is missing, while optional lookups
 * fall back to an empty string or a caller-given default. Numbers are parsed with the invariant
 * culture, so '.' is the decimal separator whatever the machine locale.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Xml.Linq;
using System.Collections.Generic;

namespace MsmsImportExport
{
    static class XContainerMsmsReaderExtension
    {
        /// <summary>
        /// A missing attribute gives the empty string, so callers cannot tell it apart from an
        /// attribute that is present but empty.
        /// </summary>
        public static string OptionalAttributeText(this XElement element, XName attributeName)
        {
            string s = String.Empty;
            XAttribute attribute = element.Attribute(attributeName);
            if (attribute != null)
                s = attribute.Value;
            return s;
        }

        public static XAttribute RequiredAttribute(this XElement container, XName name)
        {
            XAttribute attribute = container.Attribute(name);
            if (attribute == null)
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Xml Attribute '{0}' is missing from element '{1}'", name.LocalName, container.Name));
            return attribute;
        }

        public static double RequiredAttributeAsNumber(this XElement container, XName name)
        {
            return SafeParse(RequiredAttribute(container, name).Value);
        }

        public static XElement RequiredElement(this XContainer container, XName name)
        {
            XElement element = container.Element(name);
            if (element == null)
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Xml element <{0}> is missing", name.LocalName));
            return element;
        }

        public static double RequiredElementAsNumber(this XContainer container, XName name)
        {
            return SafeParse(RequiredElement(container, name).Value);
        }

        /// <summary>
        /// Converts parse failures to InvalidOperationException quoting the offending text, so
        /// "abc" reports 'abc' could not be converted to a number.
        /// </summary>
        private static double SafeParse(string xObjectValue)
        {
            try
            {
                return Double.Parse(xObjectValue, CultureInfo.InvariantCulture);
            }
            catch (OverflowException)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, @"'{0}' could not be converted to a number", xObjectValue));
            }
            catch (FormatException)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, @"'{0}' could not be converted to a number", xObjectValue));
            }
        }

        public static string OptionalElementText(this XContainer container, XName name, string defaultValue)
        {
            XElement element = container.Element(name);
            if (element != null)
                return element.Value;
            return defaultValue;
        }

        /// <summary>
        /// Only a FormatException falls back to the default, so "n/a" yields defaultValue, just as
        /// a missing attribute does.
        /// </summary>
        public static double OptionalAttributeNumber(this XElement element, XName name, double defaultValue)
        {
            XAttribute attribute = element.Attribute(name);
            double d = defaultValue;
            if (attribute != null)
            {
                try
                {
                    d = double.Parse(attribute.Value, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                }

            }
            return d;
        }

        public static double OptionalElementNumber(this XContainer container, XName name, double defaultValue)
        {
            XElement element = container.Element(name);
            double d = defaultValue;
            if (element != null)
            {
                try
                {
                    d = double.Parse(element.Value, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                }

            }
            return d;
        }

        /// <summary>
        /// Follows the names one child level at a time and returns null once any step is missing;
        /// for [a, b] where a exists but has no b child, the result is null, and an empty hierarchy
        /// returns the container itself.
        /// </summary>
        public static XContainer OptionalDescendantElement(this XContainer container, IEnumerable<XName> hierarchy)
        {
            XContainer result = container;
            foreach (XName name in hierarchy)
            {
                if (result == null)
                    break;
                result = result.Element(name);
            }
            return result;
        }

    }
}
