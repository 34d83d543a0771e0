/*
 * Gives property-grid objects a fixed property order: a type that uses PropertySorter as its
 * converter has its properties listed by the numbers in PropertyOrderAttribute. GetProperties
 * reads each property's attribute, wraps the name and number in a PropertyOrderPair, sorts the
 * pairs and passes the resulting name list to PropertyDescriptorCollection.Sort.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

// These classes are used to keep the right order in te property grid
namespace DXFConversion.UserControls.Classes
{
    public class PropertySorter : ExpandableObjectConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Descriptors come through TypeDescriptor with the caller's attribute filter, so only
            // properties matching that filter take part.
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value, attributes);
            ArrayList orderedProperties = new ArrayList();
            foreach (PropertyDescriptor pd in pdc)
            {
                Attribute attribute = pd.Attributes[typeof(PropertyOrderAttribute)];
                if (attribute != null)
                {
                    PropertyOrderAttribute poa = (PropertyOrderAttribute)attribute;
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, poa.Order));
                }
                else
                {
                    // Properties without the attribute get order 0, so they come before any
                    // property with a positive order.
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, 0)); // Set to zero is not set
                }
            }
            // Sort uses PropertyOrderPair.CompareTo. For example, properties C, B and A with
            // orders 2, unset and 1 come out as B, A, C.
            orderedProperties.Sort();
            ArrayList propertyNames = new ArrayList();
            foreach (PropertyOrderPair pop in orderedProperties)
            {
                propertyNames.Add(pop.Name);
            }
            // Sorting with a name array puts the named descriptors in that sequence.
            PropertyDescriptorCollection sorted = pdc.Sort((string[])propertyNames.ToArray(typeof(string)));
            return sorted;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        private int _order;
        public PropertyOrderAttribute(int order)
        {
            _order = order;
        }
        public int Order
        {
            get
            {
                return _order;
            }
        }
    }

    public class PropertyOrderPair : IComparable
    {
        private int _order;
        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
        }
        public PropertyOrderPair(string name, int order)
        {
            _order = order;
            _name = name;
        }
        /// <summary>
        /// A lower order sorts first. Equal orders fall back to a culture-sensitive name
        /// comparison, so ties list alphabetically. obj must be a PropertyOrderPair or the cast
        /// throws.
        /// </summary>
        public int CompareTo(Object obj)
        {
            int otherOrder = ((PropertyOrderPair)obj)._order;
            if (otherOrder == _order)
            {
                string otherName = ((PropertyOrderPair)obj)._name;
                return String.Compare(_name, otherName);
            }
            else if (otherOrder > _order)
            {
                return -1;
            }
            return 1;
        }
    }
}
