// Stand-in for Xamarin.Forms: layouts keep their children and the constraints they were given.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Xamarin.Forms
{
    public class ElementCollection<T> : IList<T> where T : Element
    {
        readonly Element owner;
        readonly List<T> items = new List<T>();

        internal ElementCollection(Element owner)
        {
            this.owner = owner;
        }

        public T this[int index]
        {
            get { return items[index]; }
            set { RemoveAt(index); Insert(index, value); }
        }

        public int Count => items.Count;
        public bool IsReadOnly => false;

        /// <summary>A child is added once: adding it again leaves it where it is.</summary>
        public void Add(T item)
        {
            if (!items.Contains(item)) Insert(items.Count, item);
        }

        public void Insert(int index, T item)
        {
            items.Insert(index, item);
            owner.Adopt(item);
        }

        public bool Remove(T item)
        {
            if (!items.Remove(item)) return false;
            owner.Release(item);
            return true;
        }

        public void RemoveAt(int index) => Remove(items[index]);

        public void Clear()
        {
            foreach (var item in items.ToArray()) Remove(item);
        }

        public bool Contains(T item) => items.Contains(item);
        public int IndexOf(T item) => items.IndexOf(item);
        public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);
        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public abstract class Layout : View
    {
        public Thickness Padding { get; set; }
    }

    public abstract class Layout<T> : Layout where T : View
    {
        protected Layout()
        {
            Children = CreateChildren();
        }

        public ElementCollection<T> Children { get; }

        internal virtual ElementCollection<T> CreateChildren() => new ElementCollection<T>(this);

        internal override IEnumerable<Element> LogicalChildren => Children;
    }

    /// <summary>Nothing is laid out, so a constraint is not measured.</summary>
    public sealed class Constraint
    {
        public static Constraint Constant(double size) => new Constraint();

        public static Constraint RelativeToParent(Func<RelativeLayout, double> measure) => new Constraint();
    }

    public class RelativeLayout : Layout<View>
    {
        public new RelativeChildren Children => (RelativeChildren)base.Children;

        internal override ElementCollection<View> CreateChildren() => new RelativeChildren(this);

        public sealed class RelativeChildren : ElementCollection<View>
        {
            internal RelativeChildren(RelativeLayout owner) : base(owner)
            {
            }

            public void Add(View view, Constraint xConstraint = null, Constraint yConstraint = null,
                Constraint widthConstraint = null, Constraint heightConstraint = null)
                => base.Add(view);
        }
    }

    public class Grid : Layout<View>
    {
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
        public double ColumnSpacing { get; set; } = 6;

        public new GridChildren Children => (GridChildren)base.Children;

        internal override ElementCollection<View> CreateChildren() => new GridChildren(this);

        public sealed class GridChildren : ElementCollection<View>
        {
            internal GridChildren(Grid owner) : base(owner)
            {
            }

            public void Add(View view, int left, int top) => Add(view);
        }
    }

    public class StackLayout : Layout<View>
    {
        public StackOrientation Orientation { get; set; }
        public double Spacing { get; set; } = 6;
    }

    public class AbsoluteLayout : Layout<View>
    {
        public const double AutoSize = -1;

        static readonly BindableProperty LayoutFlagsProperty = BindableProperty.Create<View, AbsoluteLayoutFlags>(v => default, AbsoluteLayoutFlags.None);
        static readonly BindableProperty LayoutBoundsProperty = BindableProperty.Create<View, Rectangle>(v => default, default(Rectangle));

        public static void SetLayoutFlags(BindableObject bindable, AbsoluteLayoutFlags flags) => bindable.SetValue(LayoutFlagsProperty, flags);

        public static void SetLayoutBounds(BindableObject bindable, Rectangle bounds) => bindable.SetValue(LayoutBoundsProperty, bounds);
    }

    public enum StackOrientation { Vertical, Horizontal }

    [Flags]
    public enum AbsoluteLayoutFlags
    {
        None = 0, XProportional = 1, YProportional = 2, WidthProportional = 4, HeightProportional = 8,
        PositionProportional = 3, SizeProportional = 12, All = 15
    }

    public enum GridUnitType { Absolute, Star, Auto }

    public struct GridLength
    {
        public double Value { get; }
        public GridUnitType GridUnitType { get; }

        public GridLength(double value, GridUnitType type = GridUnitType.Absolute)
        {
            Value = value;
            GridUnitType = type;
        }

        public static implicit operator GridLength(double absoluteValue) => new GridLength(absoluteValue);
    }

    public class RowDefinition
    {
        public GridLength Height { get; set; } = new GridLength(1, GridUnitType.Star);
    }

    public class ColumnDefinition
    {
        public GridLength Width { get; set; } = new GridLength(1, GridUnitType.Star);
    }
}
