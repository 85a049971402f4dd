/* Stands in for MvvmLight's Android binding (GalaSoft.MvvmLight.Helpers.Binding and SetBinding):
   follows a source property path through each INotifyPropertyChanged on it, pushes the value into
   a view property, and for two-way bindings writes a view's TextChanged back to the source. */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using Android.Text;
using AndroidHost;

namespace GalaSoft.MvvmLight.Helpers
{
    public enum BindingMode
    {
        Default,
        OneTime,
        OneWay,
        TwoWay,
    }

    public abstract class Binding
    {
        public BindingMode Mode { get; protected set; }

        public abstract void Detach();
    }

    /// <summary>
    /// Unlike MvvmLight's Binding&lt;TSource, TTarget&gt;, this stub has no ConvertSourceToTarget
    /// or ConvertTargetToSource converters, no UpdateSourceTrigger or ObserveSourceEvent and no
    /// ValueChanged event. A value crosses from one side to the other only through TryConvert, and
    /// the only target event it listens to is a TextChanged event with TextChangedEventArgs.
    /// </summary>
    public class Binding<TSource, TTarget> : Binding
    {
        private readonly List<(INotifyPropertyChanged Owner, PropertyChangedEventHandler Handler)> _listeners = new List<(INotifyPropertyChanged, PropertyChangedEventHandler)>();
        private readonly object _root;
        private readonly MemberInfo[] _path;
        private readonly object _target;
        private readonly MemberInfo _targetMember;
        private readonly TSource _fallbackValue;
        private readonly TSource _targetNullValue;
        private EventInfo _targetEvent;
        private Delegate _targetHandler;
        private bool _updating;

        internal Binding(Expression<Func<TSource>> sourceExpression, Expression<Func<TTarget>> targetExpression, BindingMode mode, TSource fallbackValue, TSource targetNullValue)
        {
            Mode = mode;
            _fallbackValue = fallbackValue;
            _targetNullValue = targetNullValue;
            (_root, _path) = Split(sourceExpression.Body);
            var (targetRoot, targetPath) = Split(targetExpression.Body);
            _target = targetRoot;
            for (var i = 0; i < targetPath.Length - 1 && _target != null; i++)
            {
                _target = Get(_target, targetPath[i]);
            }
            _targetMember = targetPath[targetPath.Length - 1];

            if (mode != BindingMode.OneTime)
            {
                Attach();
            }
            PushToTarget();
            if ((mode == BindingMode.TwoWay || mode == BindingMode.Default) && _target != null)
            {
                _targetEvent = _target.GetType().GetEvent("TextChanged");
                if (_targetEvent?.EventHandlerType == typeof(EventHandler<TextChangedEventArgs>))
                {
                    _targetHandler = new EventHandler<TextChangedEventArgs>(OnTargetChanged);
                    _targetEvent.AddEventHandler(_target, _targetHandler);
                }
            }
        }

        /// <summary>The source value now, or the fallback value when the path is broken.</summary>
        public TSource Value => TryGetOwner(out var owner) ? (TSource)Get(owner, _path[_path.Length - 1]) : _fallbackValue;

        public override void Detach()
        {
            foreach (var (owner, handler) in _listeners)
            {
                owner.PropertyChanged -= handler;
            }
            _listeners.Clear();
            if (_targetHandler != null)
            {
                _targetEvent.RemoveEventHandler(_target, _targetHandler);
                _targetHandler = null;
            }
        }

        /// <summary>Splits "() => a.B.C" into the object a evaluates to and the members B, C.</summary>
        private static (object Root, MemberInfo[] Path) Split(Expression body)
        {
            var path = new List<MemberInfo>();
            var expression = body is UnaryExpression unary && unary.NodeType == ExpressionType.Convert ? unary.Operand : body;
            while (expression is MemberExpression member)
            {
                path.Insert(0, member.Member);
                expression = member.Expression;
            }
            if (path.Count == 0)
            {
                throw new ArgumentException("A binding expression must end in a property or field: " + body);
            }
            var root = expression == null ? null
                : expression is ConstantExpression constant ? constant.Value
                : Expression.Lambda(expression).Compile().DynamicInvoke();
            return (root, path.ToArray());
        }

        private static object Get(object owner, MemberInfo member) =>
            member is PropertyInfo property ? property.GetValue(owner) : ((FieldInfo)member).GetValue(owner);

        private static void Set(object owner, MemberInfo member, object value)
        {
            if (member is PropertyInfo property)
            {
                property.SetValue(owner, value);
            }
            else
            {
                ((FieldInfo)member).SetValue(owner, value);
            }
        }

        private static Type TypeOf(MemberInfo member) => member is PropertyInfo property ? property.PropertyType : ((FieldInfo)member).FieldType;

        private static bool TryConvert(object value, Type type, out object result)
        {
            result = null;
            if (type == typeof(string))
            {
                result = value == null ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
                return true;
            }
            if (value == null || type.IsInstanceOfType(value))
            {
                result = value ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
                return true;
            }
            try
            {
                result = Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.CurrentCulture);
                return true;
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return false;
            }
        }

        /// <summary>The object holding the last member of the source path; false when a link is null.</summary>
        private bool TryGetOwner(out object owner)
        {
            owner = _root;
            for (var i = 0; i < _path.Length - 1; i++)
            {
                owner = Get(owner, _path[i]);
                if (owner == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Listens to every INotifyPropertyChanged along the source path, for the member read from it.</summary>
        private void Attach()
        {
            foreach (var (owner, handler) in _listeners)
            {
                owner.PropertyChanged -= handler;
            }
            _listeners.Clear();
            var current = _root;
            for (var i = 0; i < _path.Length; i++)
            {
                var name = _path[i].Name;
                if (current is INotifyPropertyChanged notifier)
                {
                    PropertyChangedEventHandler handler = (sender, e) => OnSourceChanged(e.PropertyName, name);
                    notifier.PropertyChanged += handler;
                    _listeners.Add((notifier, handler));
                }
                if (i == _path.Length - 1 || (current == null && i > 0))
                {
                    break;
                }
                current = Get(current, _path[i]);
                if (current == null)
                {
                    break;
                }
            }
        }

        private void OnSourceChanged(string changedName, string listenedName)
        {
            if (!string.IsNullOrEmpty(changedName) && changedName != listenedName)
            {
                return;
            }
            Attach();
            PushToTarget();
        }

        private void PushToTarget()
        {
            var device = Device.Current;
            if (device != null && !device.IsUiThread)
            {
                device.Post(PushToTarget);
                return;
            }
            if (_updating || _target == null)
            {
                return;
            }
            var value = TryGetOwner(out var owner) ? Get(owner, _path[_path.Length - 1]) ?? _targetNullValue : _fallbackValue;
            if (!TryConvert(value, TypeOf(_targetMember), out var converted) || Equals(Get(_target, _targetMember), converted))
            {
                return;
            }
            _updating = true;
            try
            {
                Set(_target, _targetMember, converted);
            }
            finally
            {
                _updating = false;
            }
        }

        private void OnTargetChanged(object sender, TextChangedEventArgs e)
        {
            if (_updating || !TryGetOwner(out var owner))
            {
                return;
            }
            var member = _path[_path.Length - 1];
            if (!TryConvert(Get(_target, _targetMember), TypeOf(member), out var value))
            {
                return;
            }
            _updating = true;
            try
            {
                Set(owner, member, value);
            }
            finally
            {
                _updating = false;
            }
        }
    }

    public static class BindingExtensions
    {
        public static Binding<TSource, TTarget> SetBinding<TSource, TTarget>(
            this object target,
            Expression<Func<TSource>> sourcePropertyExpression,
            Expression<Func<TTarget>> targetPropertyExpression = null,
            BindingMode mode = BindingMode.Default,
            TSource fallbackValue = default,
            TSource targetNullValue = default)
        {
            // MvvmLight accepts a null target expression and builds a binding that only observes
            // the source. This stub throws instead, so each SetBinding call here must name a
            // target member.
            if (targetPropertyExpression == null)
            {
                throw new ArgumentNullException(nameof(targetPropertyExpression));
            }
            return new Binding<TSource, TTarget>(sourcePropertyExpression, targetPropertyExpression, mode, fallbackValue, targetNullValue);
        }
    }
}
