namespace Ixriren.Framework.Services
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Permet de comparer deux descriptions de services.
    /// </summary>
    public class IApplicationServiceDescriptionComparer : EqualityComparer<IApplicationServiceDescription>
    {
        /// <summary>
        /// Détermine si, oui ou non, les deux instances de description représentent le même service.
        /// </summary>
        /// <param name="x">La description à tester.</param>
        /// <param name="y">La description contenant l'interface et l'interface réelle.</param>
        /// <returns>True si les deux descriptions représentent le même service.</returns>
        public override bool Equals(IApplicationServiceDescription x, IApplicationServiceDescription y)
        {
            // Two null descriptions count as equal; a single null never equals a non-null one.
            if (x == null)
            {
                return y == null;
            }

            if (y == null)
            {
                return false;
            }

            // Identity rests only on RegisterAs; other members of the descriptions are ignored, so
            // two descriptions with the same RegisterAs are duplicates in any set or dictionary
            // using this comparer.
            return x.RegisterAs == y.RegisterAs;
        }

        /// <summary>
        /// Calcule un identifiant pour la description du service.
        /// </summary>
        /// <param name="obj">L'objet à indexé.</param>
        /// <returns>Un code d'identifification</returns>
        /// <exception cref="ArgumentNullException">obj est null.</exception>
        public override int GetHashCode(IApplicationServiceDescription obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            // Hashes on RegisterAs alone so it agrees with Equals. This throws on null although
            // Equals accepts null, which matters for collections that pass null keys.
            return obj.RegisterAs.GetHashCode();
        }
    }
}
