/*
 * Extends MvvmLight's IDialogService with one ToastMessage method that takes a message string.
 */
using GalaSoft.MvvmLight.Views;

namespace WELVORIO.Shared.Utilities
{
  public interface IHRBDialogService : IDialogService
  {
    void ToastMessage(string message);
  }
}
