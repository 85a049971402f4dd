/*
 * Extends IBindingHelper with MvvmLight binding shortcuts that also store every binding they
 * create in the helper's Bindings collection.
 */
using GalaSoft.MvvmLight.Helpers;
using System;
using System.Linq.Expressions;

namespace WELVORIO.Droid.Infrastructure.Utilities
{
    public static class UIExtension
    {
        public static void Bind<TSource, TTarget>(
            this IBindingHelper source,
            Expression<Func<TSource>> sourcePropertyExpression,
            Expression<Func<TTarget>> targetPropertyExpression = null,
            BindingMode mode = BindingMode.TwoWay, TSource fallbackValue = default(TSource),
            TSource targetNullValue = default(TSource))
        {
            // The binding is created by SetBinding and added to Bindings, which keeps it
            // referenced for as long as the helper holds it. The target expression may be null,
            // and the mode defaults to TwoWay.
            source.Bindings.Add(source.SetBinding(sourcePropertyExpression, targetPropertyExpression, mode, fallbackValue, targetNullValue));
        }

        public static void BindOneWay<TSource, TTarget>(
            this IBindingHelper source,
            Expression<Func<TSource>> sourcePropertyExpression,
            Expression<Func<TTarget>> targetPropertyExpression = null,
            TSource fallbackValue = default(TSource),
            TSource targetNullValue = default(TSource))
        {
            // Calls Bind with OneWay and passes the other arguments through unchanged.
            source.Bind(sourcePropertyExpression, targetPropertyExpression, BindingMode.OneWay, fallbackValue, targetNullValue);
        }
    }
}
