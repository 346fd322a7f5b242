using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace DalveTra.Core.PropHelper
{
    /// <summary>
    /// Keeps property values by name for an owner that implements INotifyPropertyChanged, and
    /// raises the owner's PropertyChanged event when a value changes.
    /// </summary>
    public class NotifyProperty
    {
        private readonly object owner;

        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public NotifyProperty(object owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Returns the stored value, or the default while nothing was set under that name.
        /// </summary>
        public T Get<T>(T defaultValue, [CallerMemberName] string name = null)
        {
            return this.values.TryGetValue(name, out var value) ? (T)value : defaultValue;
        }

        /// <summary>
        /// Stores the value; the event is raised only when it differs from the stored one.
        /// </summary>
        public void Set<T>(T value, [CallerMemberName] string name = null)
        {
            if (this.values.TryGetValue(name, out var oldValue) && Equals(oldValue, value))
            {
                return;
            }

            this.values[name] = value;

            // The owners declare PropertyChanged as a field-like event, whose delegate is kept in
            // a private field of the same name on the declaring type.
            for (var type = this.owner.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField("PropertyChanged", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    (field.GetValue(this.owner) as PropertyChangedEventHandler)?.Invoke(this.owner, new PropertyChangedEventArgs(name));
                    return;
                }
            }
        }
    }
}
