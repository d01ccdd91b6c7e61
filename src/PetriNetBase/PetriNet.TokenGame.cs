using System;
using System.Collections.Generic;
using System.Linq;
using PetriNetBase.PNException;

namespace PetriNetBase
{
    /// <summary>
    /// The token game. Whatever net it is called on, it plays the whole hierarchy of the root
    /// net: the transitions of the subnets take part, and reference places share the tokens of
    /// their parent places.
    /// </summary>
    public partial class PetriNet
    {
        /// <summary>
        /// Slack for comparing logic times.
        /// </summary>
        private const double TimeTolerance = 1e-9;

        private IEnumerable<TransitionNode> AllTransitionNodes()
        {
            return GetRootNet().AllElements().OfType<TransitionNode>();
        }

        /// <summary>
        /// Every transition of the hierarchy.
        /// </summary>
        public List<Transition> GetTransitions()
        {
            return AllTransitionNodes().OfType<Transition>().ToList();
        }

        /// <summary>
        /// Every place takes its initial marking, the logic time goes back to 0 and the
        /// transitions' delays start afresh. A place with a negative initial marking makes the
        /// net unable to start.
        /// </summary>
        public void ResetNet()
        {
            PetriNet root = GetRootNet();
            foreach (Place place in root.AllElements().OfType<Place>())
            {
                if (!place.HasParentReference() && place.InitialTokenCount < 0)
                    throw new PNResetException(string.Format(
                        "The place {0} has a negative initial marking ({1}), so the net cannot be started.",
                        place.HierarchicalName, place.InitialTokenCount));
            }
            foreach (Node node in root.AllElements().OfType<Node>())
                node.ResetMarking();
            foreach (TransitionNode transition in root.AllTransitionNodes())
                transition.EnabledSince = null;
            root.logicTime = 0;
        }

        /// <summary>
        /// The transitions that can fire now, with the logic time stepped automatically.
        /// </summary>
        public List<TransitionNode> GetEnabledTransitions()
        {
            return GetEnabledTransitions(true);
        }

        public List<TransitionNode> GetEnabledTransitions(bool autoTimeStep)
        {
            bool isDeadlock, isWaiting;
            return GetEnabledTransitions(autoTimeStep, out isDeadlock, out isWaiting);
        }

        /// <summary>
        /// The transitions that can fire now: the marking enables them and they have been
        /// enabled for their delay. When none can fire yet but some wait for their delay, with
        /// autoTimeStep the logic time moves on to the earliest moment one can fire; without it
        /// the list is empty and isWaiting is true. isDeadlock: the marking enables no transition.
        /// </summary>
        public List<TransitionNode> GetEnabledTransitions(bool autoTimeStep, out bool isDeadlock, out bool isWaiting)
        {
            PetriNet root = GetRootNet();
            List<TransitionNode> enabledByMarking = new List<TransitionNode>();
            foreach (TransitionNode transition in AllTransitionNodes())
            {
                if (transition.HasEnablingMarking())
                {
                    if (transition.EnabledSince == null)
                        transition.EnabledSince = root.logicTime;
                    enabledByMarking.Add(transition);
                }
                else
                {
                    transition.EnabledSince = null;
                }
            }

            isDeadlock = enabledByMarking.Count == 0;
            isWaiting = false;

            List<TransitionNode> ready = enabledByMarking.Where(t => ReadyAt(t) <= root.logicTime + TimeTolerance).ToList();
            if (ready.Count == 0 && !isDeadlock)
            {
                double earliest = enabledByMarking.Min(t => ReadyAt(t));
                if (autoTimeStep)
                {
                    root.logicTime = earliest;
                    ready = enabledByMarking.Where(t => ReadyAt(t) <= earliest + TimeTolerance).ToList();
                }
                else
                {
                    isWaiting = true;
                }
            }
            return ready;
        }

        private static double ReadyAt(TransitionNode transition)
        {
            return transition.EnabledSince.Value + transition.Delay;
        }

        /// <summary>
        /// Fires the transition if it can fire: the marking enables it and it has been enabled
        /// for its delay. Returns whether it could. With testOnly the marking is left as it is:
        /// only the answer is given.
        /// </summary>
        public bool FireTransition(TransitionNode transition, bool testOnly)
        {
            if (transition == null || !transition.HasEnablingMarking())
                return false;
            double now = GetRootNet().logicTime;
            double since = transition.EnabledSince ?? now;
            if (since + transition.Delay > now + TimeTolerance)
                return false;
            if (testOnly)
                return true;

            transition.Fire();
            transition.EnabledSince = null;
            return true;
        }
    }
}
