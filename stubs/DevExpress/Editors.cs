// Stand-in for the DevExpress WPF editors (DevExpress.Xpf.Editors), which no package registry
// serves. Only the types and members that WpfControls uses, built on the standard WPF controls.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors")]

namespace DevExpress
{
    /// <summary>Marks the DevExpress root namespace, which WpfControls imports.</summary>
    public static class NamespaceMarker { }
}

namespace DevExpress.Xpf.Core
{
    /// <summary>Marks the DevExpress.Xpf.Core namespace, which WpfControls imports.</summary>
    public static class NamespaceMarker { }
}

namespace DevExpress.Xpf.Core.Native
{
    /// <summary>Marks the DevExpress.Xpf.Core.Native namespace, which WpfControls imports.</summary>
    public static class NamespaceMarker { }
}

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// DevExpress's EditValueChangedEventArgs carries OldValue and NewValue, but this stub's
    /// carries neither, so a handler learns only which editor changed and must read the value from
    /// it.
    /// </summary>
    public class EditValueChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public interface IPathIconSelector
    {
        ImageSource Select(string path);
    }

    /// <summary>A colour typed as text ("#AARRGGBB" or a colour name).</summary>
    public class ColorEdit : TextBox
    {
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register("Color", typeof(Color), typeof(ColorEdit),
            new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnColorChanged));

        public static readonly RoutedEvent ColorChangedEvent = EventManager.RegisterRoutedEvent("ColorChanged",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ColorEdit));

        public ColorEdit()
        {
            Text = Color.ToString();
        }

        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        public event RoutedEventHandler ColorChanged
        {
            add { AddHandler(ColorChangedEvent, value); }
            remove { RemoveHandler(ColorChangedEvent, value); }
        }

        private static void OnColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColorEdit edit = (ColorEdit)d;
            if (!edit.IsKeyboardFocusWithin)
                edit.Text = e.NewValue.ToString();
            edit.RaiseEvent(new RoutedEventArgs(ColorChangedEvent, edit));
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            try
            {
                SetCurrentValue(ColorProperty, (Color)ColorConverter.ConvertFromString(Text));
            }
            catch (FormatException)
            {
            }
        }
    }

    /// <summary>
    /// DevExpress's PopupColorEdit opens its colour palette in a drop-down, but this stub has no
    /// popup and behaves just as the text-based ColorEdit.
    /// </summary>
    public class PopupColorEdit : ColorEdit
    {
    }

    public class TrackBarEdit : Slider
    {
        public static readonly RoutedEvent EditValueChangedEvent = EventManager.RegisterRoutedEvent("EditValueChanged",
            RoutingStrategy.Bubble, typeof(EditValueChangedEventHandler), typeof(TrackBarEdit));

        /// <summary>
        /// In DevExpress, EditValue is a dependency property that can be set or bound. In this stub
        /// it is read-only and returns the slider's double Value.
        /// </summary>
        public object EditValue
        {
            get { return Value; }
        }

        public event EditValueChangedEventHandler EditValueChanged
        {
            add { AddHandler(EditValueChangedEvent, value); }
            remove { RemoveHandler(EditValueChangedEvent, value); }
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            RaiseEvent(new EditValueChangedEventArgs { RoutedEvent = EditValueChangedEvent });
        }
    }

    public class ComboBoxEditItem : ComboBoxItem
    {
    }

    public class ComboBoxEdit : ComboBox
    {
        public static readonly RoutedEvent EditValueChangedEvent = EventManager.RegisterRoutedEvent("EditValueChanged",
            RoutingStrategy.Bubble, typeof(EditValueChangedEventHandler), typeof(ComboBoxEdit));

        public static readonly RoutedEvent SelectedIndexChangedEvent = EventManager.RegisterRoutedEvent("SelectedIndexChanged",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ComboBoxEdit));

        public bool IsTextEditable
        {
            get { return IsEditable; }
            set { IsEditable = value; }
        }

        public event EditValueChangedEventHandler EditValueChanged
        {
            add { AddHandler(EditValueChangedEvent, value); }
            remove { RemoveHandler(EditValueChangedEvent, value); }
        }

        public event RoutedEventHandler SelectedIndexChanged
        {
            add { AddHandler(SelectedIndexChangedEvent, value); }
            remove { RemoveHandler(SelectedIndexChangedEvent, value); }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            RaiseEvent(new EditValueChangedEventArgs { RoutedEvent = EditValueChangedEvent });
            RaiseEvent(new RoutedEventArgs(SelectedIndexChangedEvent, this));
        }
    }

    /// <summary>A number typed as text, kept within MinValue and MaxValue.</summary>
    public class SpinEdit : TextBox
    {
        public static readonly RoutedEvent EditValueChangedEvent = EventManager.RegisterRoutedEvent("EditValueChanged",
            RoutingStrategy.Bubble, typeof(EditValueChangedEventHandler), typeof(SpinEdit));

        public bool IsFloatValue { get; set; } = true;
        public decimal MinValue { get; set; } = decimal.MinValue;
        public decimal MaxValue { get; set; } = decimal.MaxValue;

        /// <summary>
        /// In this stub, Value can be set but not read, unlike DevExpress's SpinEdit.Value, which
        /// can be both. Setting it clamps the number into MinValue..MaxValue and writes it as
        /// invariant-culture text, which then raises EditValueChanged through OnTextChanged.
        /// </summary>
        public decimal Value
        {
            set { Text = Math.Min(MaxValue, Math.Max(MinValue, value)).ToString(CultureInfo.InvariantCulture); }
        }

        public event EditValueChangedEventHandler EditValueChanged
        {
            add { AddHandler(EditValueChangedEvent, value); }
            remove { RemoveHandler(EditValueChangedEvent, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            decimal newValue;
            if (!decimal.TryParse(Text, NumberStyles.Number, CultureInfo.InvariantCulture, out newValue)
                || newValue < MinValue || newValue > MaxValue || (!IsFloatValue && newValue != decimal.Truncate(newValue)))
                return;
            RaiseEvent(new EditValueChangedEventArgs { RoutedEvent = EditValueChangedEvent });
        }
    }
}
