/*
 * Holds shared resource managers built from two marker types, and a description attribute that
 * turns its stored resource key into localized text. When Description is first read, the attribute
 * looks the key up in _rm and keeps the result. GetDescriptionForObject finds the field named by a
 * value and returns the first such attribute's description.
 */
using System;
using System.Resources;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Reflection;

namespace Certes.Resources
{
    public class Resources
    {

    }
    public class ResourceLoader
    {
        /// <summary>
        /// A ResourceManager built from a type finds resources by that type's full name in its
        /// assembly.
        /// </summary>
        static ResourceManager _intlResources = new ResourceManager(typeof(Certes.Resources.IntlResources));

        static ResourceManager _resources = new ResourceManager(typeof(Certes.Resources.Resources));

        public static ResourceManager IntlResources
        {
            get
            {
                return _intlResources;
            }
        }
        public static ResourceManager Resources
        {
            get
            {
                return _resources;
            }
        }

    }
    public class IntlResources
    {

    }
    [AttributeUsage(AttributeTargets.All)]
    public abstract class LocalizedDescriptionAttribute : DescriptionAttribute
    {

        protected ResourceManager _rm;
        protected bool _replaced;

        public ResourceManager DescriptionResourceManager
        {
            get
            {

                return _rm;
            }
        }

        public LocalizedDescriptionAttribute(string resourceName)
            : base(resourceName)
        {
            _replaced = false;
        }

        public override string Description
        {
            get
            {

                // The base description starts as the resource key; after one lookup it holds the
                // translated text.
                if (!_replaced)
                {
                    string currentDescription = _rm.GetString(base.Description);
                    DescriptionValue = currentDescription;
                    _replaced = true;
                }

                return base.Description;
            }
        }

        public static string GetDescriptionForObject(object value)
        {

            // Requires a value whose ToString names a field, as defined enum members do.
            FieldInfo fi = value.GetType().GetField(value.ToString());
            LocalizedDescriptionAttribute[] attributes = (LocalizedDescriptionAttribute[])fi.GetCustomAttributes(typeof(LocalizedDescriptionAttribute), false);
            // With several attributes, only the first is used; null means none.
            if (attributes.Length > 0)
                return attributes[0].Description;
            else
                return null;
        }
    }
}
