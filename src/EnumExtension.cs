using System;
using System.Linq;

namespace Ixriren.Framework
{
   public static class EnumExtension
   {
      /// <summary>
      /// Determines if the source enum has a flag set for the specified flagitem
      /// </summary>
      /// <typeparam name="T">Enum type</typeparam>
      /// <param name="that">Source enum</param>
      /// <param name="enumValue">Enum value to test</param>
      /// <returns>True if the flag is set, otherwise false</returns>
      public static bool Has<T>(this T that, T enumValue) where T : struct
      {
         // Tests for shared bits: true if any bit of enumValue is set, so a zero enumValue always
         // gives false.
         return that is Enum && (Convert.ToInt64(that, global::System.Globalization.CultureInfo.CurrentCulture) & 
             Convert.ToInt64(enumValue, global::System.Globalization.CultureInfo.CurrentCulture)) != 0;
      }

      /// <summary>
      /// Determines if the source enum is equal to the specified value
      /// </summary>
      /// <typeparam name="T">Enum type</typeparam>
      /// <param name="that">Source enum</param>
      /// <param name="enumValue">Enum value to test</param>
      /// <returns>True if both values are equal, otherwise false</returns>
      public static bool Is<T>(this T that, T enumValue) where T : struct
      {
         // Compares underlying numeric values widened to long; types that are not enums always
         // give false.
         return that is Enum && Convert.ToInt64(that, global::System.Globalization.CultureInfo.CurrentCulture) ==
             Convert.ToInt64(enumValue, global::System.Globalization.CultureInfo.CurrentCulture);
      }

      /// <summary>
      /// Determines if the source enum is equal to one of the specified values
      /// </summary>
      /// <typeparam name="T">Enum type</typeparam>
      /// <param name="that">Source enum</param>
      /// <param name="enumValues">Enum values to test</param>
      /// <returns>True if the source enum equals at least one of the values, otherwise false</returns>
      public static bool Is<T>(this T that, params T[] enumValues) where T : struct
      {
         // Uses Equals rather than numeric comparison; an empty list gives false and a null array
         // throws.
         return that is Enum && enumValues.Any(a => a.Equals(that));
      }
   }
}
