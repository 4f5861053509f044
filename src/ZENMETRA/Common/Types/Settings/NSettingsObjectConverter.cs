/*
 * Rebuilds the property list that a component-model host such as a property grid sees for a
 * settings object. Only properties carrying an NSettingAttribute are kept. Each is given Category,
 * Description and DisplayName attributes, plus default-value, read-only, browsable and DataMember
 * attributes taken from that setting. Texts come from resource keys when a resource attribute is
 * present, translated for the current thread's UI culture; otherwise they come from the
 * NSettingAttribute itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using ZENMETRA.Common.Localization.Extensions;
using ZENMETRA.Common.Utils.Extensions;

namespace ZENMETRA.Common.Types.Settings
{
    public class NSettingsObjectConverter : ExpandableObjectConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value,
            Attribute[] attributes)
        {
            var propertyDescriptorCollection =
                base.GetProperties(context, value, attributes);

            var extendedProperties = new List<PropertyDescriptor>();
            // Properties without an NSettingAttribute are dropped rather than passed through, so
            // they disappear from the expanded view.
            foreach (PropertyDescriptor propertyDescriptor in propertyDescriptorCollection)
                // Bağlı olan TypeDescriptor bir Setting nesnesi mi ?
                if (propertyDescriptor.Attributes.OfType<NSettingAttribute>().FirstOrDefault() != null)
                {
                    var customAttributes = new List<Attribute>();

                    var setting = propertyDescriptor.Attributes.OfType<NSettingAttribute>().FirstOrDefault();
                    var settingsCategoryResource = propertyDescriptor.Attributes.OfType<NSettingsCategoryResourceAttribute>().FirstOrDefault();
                    var settingsDisplayNameResource = propertyDescriptor.Attributes.OfType<NSettingsDisplayNameResourceAttribute>().FirstOrDefault();
                    var settingsDescriptionResource = propertyDescriptor.Attributes.OfType<NSettingsDescriptionResourceAttribute>().FirstOrDefault();

                    if (setting.NotAssigned()) continue;

                    // Each text prefers its resource key, looked up in the assembly that declares
                    // the component type; for example, TraceLevel on NTraceSettings shows the
                    // translation of key TraceLevel instead of its literal DisplayName.
                    var categoryText = settingsCategoryResource.Assigned() ? TranslateResourceKey(settingsCategoryResource.ResourceKey, propertyDescriptor.ComponentType.Assembly) : setting
                        .Category;
                    var displayText = settingsDisplayNameResource.Assigned() ? TranslateResourceKey(settingsDisplayNameResource.ResourceKey, propertyDescriptor.ComponentType.Assembly) : setting
                                          .DisplayName;
                    var descriptionText = settingsDescriptionResource.Assigned() ? TranslateResourceKey(settingsDescriptionResource.ResourceKey, propertyDescriptor.ComponentType.Assembly) : setting.Description;

                    customAttributes.Add(new CategoryAttribute(categoryText));
                    customAttributes.Add(new DescriptionAttribute(descriptionText));
                    customAttributes.Add(new DisplayNameAttribute(displayText));
                    
                    if (setting.DefaultValue.Assigned()) customAttributes.Add(new DefaultValueAttribute(setting.DefaultValue));
                    if (setting.Readonly.Assigned()) customAttributes.Add(new ReadOnlyAttribute(setting.Readonly));
                    if (setting.Visible.Assigned()) customAttributes.Add(new BrowsableAttribute(setting.Visible));

                    customAttributes.Add(new DataMemberAttribute());

                    // CreateProperty builds a descriptor from the existing one with the added
                    // attributes, so reads and writes still reach the original property.
                    extendedProperties.Add(TypeDescriptor.CreateProperty(propertyDescriptor.ComponentType,
                        propertyDescriptor,
                        customAttributes.ToArray()));
                }

            return new PropertyDescriptorCollection(extendedProperties.ToArray());
        }

        /// <summary>
        /// The result depends on the calling thread's UI culture at the moment of the call, so one
        /// key can yield different text on different threads.
        /// </summary>
        public static string TranslateResourceKey(string resourceKey, Assembly resourceAssembly)
        {
            var langType = Thread.CurrentThread.CurrentUICulture.CultureInfoToLanguageTypeEnum();
            return Localization.ResourcePool.NLanguageResourcePoolManager.TranslateFromResourcePool(resourceAssembly, resourceKey, langType);
        }
    }
}
