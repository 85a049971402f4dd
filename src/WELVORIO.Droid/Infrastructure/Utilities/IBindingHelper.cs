/*
 * Declares a settable list of MvvmLight bindings for implementers to hold.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight.Helpers;

namespace WELVORIO.Droid.Infrastructure.Utilities
{
  public interface IBindingHelper
  {
    List<Binding> Bindings { get; set; }
  }
}
