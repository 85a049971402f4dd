/*
 * Declares a callback type that takes no arguments and returns nothing.
 */
namespace WELVORIO.Shared.Delegates
{
  public delegate void NotifyChanges();
}
