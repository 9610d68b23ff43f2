/*
 * Runs the action of the first Case whose type matches a wrapped instance, or the Default action
 * when no case matched. TypeOf rejects a null instance. Each Case returns the same object for
 * chaining, and once IsResolved is set, later cases and Default do nothing.
 */
using System;

namespace Ixriren.Framework.Functional
{
    public static class Switch
    {
        public static Switch<TSwitch> TypeOf<TSwitch>(TSwitch instance)
        {
            Check.ArgumentNotNull(instance, "instance");
            return new Switch<TSwitch>(instance);
        }
    }

    public class Switch<TSwitch>
    {
        private TSwitch Instance { get; set; }

        private bool IsResolved { get; set; }

        internal Switch(TSwitch instance)
        {
            Instance = instance;
        }

        public Switch<TSwitch> Case<TCase>(Action<TCase> caseAction) where TCase : TSwitch
        {
            Check.ArgumentNotNull(caseAction, "caseAction");
            // Order decides, not closeness of type: for a string, Case<object> placed before
            // Case<string> wins.
            if (!IsResolved && Instance is TCase)
            {
                IsResolved = true;
                // The cast goes through object because TCase is only known to derive from TSwitch.
                caseAction((TCase)(object)Instance);
            }
            return this;
        }

        public void Default(Action<TSwitch> defaultAction)
        {
            Check.ArgumentNotNull(defaultAction, "defaultAction");
            if (!IsResolved)
            {
                defaultAction(Instance);
            }
        }
    }
}
