/*
 * Declares a callback type that receives a strength string and three integers.
 */
namespace WELVORIO.Shared.Delegates
{
  public delegate void PasswordStrengthChange(string strength, int r, int g, int b);
}
