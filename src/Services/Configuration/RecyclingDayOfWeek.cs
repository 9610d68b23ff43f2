using System;

namespace Ixriren.Framework.Services.Configuration
{
    /// <summary>
    /// Jours de la semaine où le recyclage d'un composant peut se faire.
    /// </summary>
    [Flags]
    public enum RecyclingDayOfWeek
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64,
        AllDays = Sunday | Monday | Tuesday | Wednesday | Thursday | Friday | Saturday
    }
}
