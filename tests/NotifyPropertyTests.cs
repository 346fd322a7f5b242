/*
 * Uses a small INotifyPropertyChanged owner to check that NotifyProperty returns the default until
 * a value is set, stores values under the calling property's name, and raises PropertyChanged once
 * per change.
 */
using DalveTra.Core.PropHelper;
using System.Collections.Generic;
using System.ComponentModel;
using Xunit;

namespace DalveTra.Core.Tests
{
    public class NotifyPropertyTests
    {
        private class Owner : INotifyPropertyChanged
        {
            public Owner()
            {
                this.Props = new NotifyProperty(this);
            }

            /// <summary>
            /// This is a field-like event, the form whose private delegate field NotifyProperty
            /// finds by reflection; the empty delegate keeps it non-null.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged = delegate { };

            public NotifyProperty Props { get; }

            public string Text
            {
                get => this.Props.Get("default");
                set => this.Props.Set(value);
            }
        }

        [Fact]
        public void SetRaisesPropertyChangedOnlyWhenTheValueChanges()
        {
            var owner = new Owner();
            var raised = new List<string>();
            owner.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            Assert.Equal("default", owner.Text);

            owner.Text = "a";
            // Setting the same value again raises no event, so there are two entries, not three.
            owner.Text = "a";
            owner.Text = "b";

            Assert.Equal("b", owner.Text);
            Assert.Equal(new[] { "Text", "Text" }, raised);
        }
    }
}
