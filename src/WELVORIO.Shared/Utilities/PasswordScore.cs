/*
 * Ranks password strength in six ordered levels, from Blank (0) to VeryStrong (5).
 */
namespace WELVORIO.Shared.Utilities
{
  public enum PasswordScore
  {
    Blank = 0,
    VeryWeak = 1,
    Weak = 2,
    Medium = 3,
    Strong = 4,
    VeryStrong = 5
  }
}
