// Stand-in for Xamarin.Forms: bindable objects and the element tree.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Xamarin.Forms
{
    public enum BindingMode { Default, TwoWay, OneWay, OneWayToSource, OneTime }

    public sealed class BindableProperty
    {
        public string PropertyName { get; }
        public object DefaultValue { get; }

        BindableProperty(string name, object defaultValue)
        {
            PropertyName = name;
            DefaultValue = defaultValue;
        }

        public static BindableProperty Create<TDeclarer, TPropertyType>(Expression<Func<TDeclarer, TPropertyType>> getter,
            TPropertyType defaultValue, BindingMode defaultBindingMode = BindingMode.OneWay) where TDeclarer : BindableObject
            => new BindableProperty((getter.Body as MemberExpression)?.Member.Name, defaultValue);
    }

    public abstract class BindableObject : INotifyPropertyChanged
    {
        readonly Dictionary<BindableProperty, object> values = new Dictionary<BindableProperty, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        public object GetValue(BindableProperty property)
            => values.TryGetValue(property, out var value) ? value : property.DefaultValue;

        public void SetValue(BindableProperty property, object value)
        {
            values[property] = value;
            OnPropertyChanged(property.PropertyName);
        }

        protected virtual void OnPropertyChanged(string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public abstract class Element : BindableObject
    {
        public Element Parent { get; internal set; }

        /// <summary>The elements this one holds, in the order they were added.</summary>
        internal virtual IEnumerable<Element> LogicalChildren => Array.Empty<Element>();

        internal Element Root
        {
            get
            {
                var e = this;
                while (e.Parent != null) e = e.Parent;
                return e;
            }
        }

        /// <summary>Set by the platform: an element entered or left the page on screen.</summary>
        internal static Action<Element> Attached, Detached;

        internal void Adopt(Element child)
        {
            child.Parent = this;
            if (Application.Current?.MainPage != null && Root == Application.Current.MainPage) Attached?.Invoke(child);
        }

        internal void Release(Element child)
        {
            if (Application.Current?.MainPage != null && Root == Application.Current.MainPage) Detached?.Invoke(child);
            child.Parent = null;
        }
    }
}
