using System.Linq;

namespace WELVORIO.Shared.Utilities
{
  /// <summary>
  /// Scores a password: any text is VeryWeak, and each of these adds one step: at least eight
  /// characters, a digit, both lower and upper case letters, a character that is neither a
  /// letter nor a digit.
  /// </summary>
  public static class PasswordAdvisor
  {
    public static PasswordScore CheckStrength(string password)
    {
      if (string.IsNullOrEmpty(password))
        return PasswordScore.Blank;

      var score = (int)PasswordScore.VeryWeak;
      if (password.Length >= 8)
        score++;
      if (password.Any(char.IsDigit))
        score++;
      if (password.Any(char.IsLower) && password.Any(char.IsUpper))
        score++;
      if (password.Any(c => !char.IsLetterOrDigit(c)))
        score++;

      return (PasswordScore)score;
    }
  }
}
