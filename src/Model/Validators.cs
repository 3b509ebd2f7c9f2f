using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace AccountApplication.Model
{
    /// <summary>
    /// Empty or blank text fails.
    /// </summary>
    public class RequiredValidator : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (string.IsNullOrWhiteSpace(value as string))
                return new ValidationResult(false, "Bu alan zorunludur.");
            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// One maximum for every field; an empty value passes, RequiredValidator rejects it where needed.
    /// </summary>
    public class MaxLengthValidator : ValidationRule
    {
        public const int MaxLength = 250;

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string text = value as string;
            if (text != null && text.Length > MaxLength)
                return new ValidationResult(false, "En fazla " + MaxLength + " karakter girilebilir.");
            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// A document prefix is exactly three letters or digits.
    /// </summary>
    public class PrefixValidator : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!Regex.IsMatch(value as string ?? "", "^[A-Za-z0-9]{3}$"))
                return new ValidationResult(false, "Ön ek üç harf veya rakamdan oluşmalıdır.");
            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// Ten to twelve digits, with an optional leading "+"; spaces, dashes and brackets are ignored.
    /// </summary>
    public class TelephoneValidator : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string digits = Regex.Replace(value as string ?? "", @"[\s\-()]", "");
            if (!Regex.IsMatch(digits, @"^\+?[0-9]{10,12}$"))
                return new ValidationResult(false, "Geçerli bir telefon numarası giriniz.");
            return ValidationResult.ValidResult;
        }
    }

    public class EMailValidator : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!Regex.IsMatch(value as string ?? "", @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
                return new ValidationResult(false, "Geçerli bir e-posta adresi giriniz.");
            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// A site is entered as www.name.tld: the pages cut "www." off to build the alias addresses.
    /// </summary>
    public class WebSiteValidator : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!Regex.IsMatch(value as string ?? "", @"^www\.[A-Za-z0-9\-]+(\.[A-Za-z0-9\-]+)+$"))
                return new ValidationResult(false, "Web sitesi www.ornek.com.tr biçiminde girilmelidir.");
            return ValidationResult.ValidResult;
        }
    }
}
