namespace Ixriren.Framework
{
   /// <summary>
   /// Provides some helper methods to work with arrays. 
   /// </summary>
   public static class ArrayHelper
   {
      /// <summary>
      /// Compares two arrays to determine whether they are equal or not.
      /// </summary>
      /// <param name="array1">The first array to
      /// compare.</param>
      /// <param name="array2">The second array
      /// to compare.</param>
      /// <returns>true if both arrays are equal,
      /// otherwise false.</returns>
      public static bool AreEqual(byte[] array1, byte[] array2)
      {
         // Two nulls count as equal, while a null and an array never do; otherwise arrays must
         // match in length and byte by byte, so two empty arrays are equal.
         if (array1 == null && array2 == null)
            return true;
         if (array1 != null && array2 != null)
         {
            if (array1.Length != array2.Length)
               return false;
            for (int i = 0; i < array1.Length; i++)
            {
               if (array1[i] != array2[i])
                  return false;
            }
            return true;
         }
         return false;
      }
   }
}
