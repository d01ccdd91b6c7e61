/*
 * Searches for a binding of variables under which a coloured transition can fire, then moves the
 * tokens for that binding. The constructor gathers the arcs from the transition's edges and parses
 * their inscriptions. Input terms with a positive count become patterns, and the other declared
 * names become free variables. Find runs a depth-first search: it matches patterns against the
 * input places' tokens, enumerates each free variable over its type, and then has Check test the
 * guard and the token counts. Execute uses the removals and additions that the last Check stored,
 * so it must be called only after Find returned true.
 */
using System.Collections.Generic;
using System.Linq;
using PetriNetBase.PNException;

namespace PetriNetBase.CPN
{
    /// <summary>
    /// Looks for a binding of the variables of a coloured transition that lets it fire, and
    /// moves the tokens of that firing. The variables of the input inscriptions take their values
    /// from the tokens of the input places, in the order of the edges and of the tokens; the
    /// other variables range over their token types.
    /// </summary>
    internal class ColouredFiring
    {
        /// <summary>
        /// An arc is a coloured place together with its parsed inscription, stored as pairs of
        /// count and term.
        /// </summary>
        private class Arc
        {
            public ColouredPlace Place;
            public List<KeyValuePair<int, ColouredTerm>> Items;
        }

        private readonly ColouredNetData data;
        private readonly string transitionName;
        /// <summary>
        /// This is set when an input edge comes from something other than a coloured place, and
        /// Find then fails without searching.
        /// </summary>
        private readonly bool blocked;
        private readonly List<Arc> inputs = new List<Arc>();
        private readonly List<Arc> outputs = new List<Arc>();
        private readonly ColouredGuard guard;
        /// <summary>
        /// There is one entry per input term with a positive count, in edge and term order, and
        /// these fix the order in which variables get bound.
        /// </summary>
        private readonly List<KeyValuePair<ColouredPlace, ColouredTerm>> patterns;
        /// <summary>
        /// These are declared names that no pattern binds, collected from every inscription and the
        /// guard.
        /// </summary>
        private readonly List<string> freeVariables;
        private List<KeyValuePair<ColouredPlace, MultiSet<ColouredDescartesToken>>> removals;
        private List<KeyValuePair<ColouredPlace, MultiSet<ColouredDescartesToken>>> additions;

        /// <summary>
        /// Reads the inscriptions and the guard; a syntax error in them is a PetriNetException.
        /// </summary>
        public ColouredFiring(ColouredTransition transition)
        {
            PetriNet root = transition.ContainingNet.GetRootNet();
            // Without declarations, FindVariable always returns null, so no name is treated as a
            // variable.
            data = root.ColouredNetData ?? new ColouredNetData();
            transitionName = transition.Name;
            foreach (Edge edge in transition.InputEdges)
            {
                ColouredPlace place = edge.Source as ColouredPlace;
                if (place == null)
                    blocked = true;
                else
                    inputs.Add(new Arc { Place = place, Items = Parse(edge) });
            }
            foreach (Edge edge in transition.OutputEdges)
            {
                // Output edges to places that are not coloured are left out, so firing adds
                // nothing to them.
                ColouredPlace place = edge.Target as ColouredPlace;
                if (place != null)
                    outputs.Add(new Arc { Place = place, Items = Parse(edge) });
            }
            guard = ColouredExpression.ParseGuard(transition.Guard, "guard of the transition " + transitionName);

            // Terms with a count of zero or less do not bind variables here.
            patterns = inputs.SelectMany(a => a.Items.Where(i => i.Key > 0)
                .Select(i => new KeyValuePair<ColouredPlace, ColouredTerm>(a.Place, i.Value))).ToList();
            HashSet<string> bound = new HashSet<string>(patterns.SelectMany(p => p.Value.Names));
            IEnumerable<string> names = inputs.Concat(outputs).SelectMany(a => a.Items).SelectMany(i => i.Value.Names);
            if (guard != null)
                names = names.Concat(guard.Names);
            // Names with no declared variable are never enumerated, and Distinct keeps a name used
            // twice from being bound twice.
            freeVariables = names.Where(n => !bound.Contains(n) && data.FindVariable(n) != null).Distinct().ToList();
        }

        private static List<KeyValuePair<int, ColouredTerm>> Parse(Edge edge)
        {
            ColouredEdge coloured = edge as ColouredEdge;
            return ColouredExpression.ParseInscription(coloured == null ? "" : coloured.InscriptionText, "inscription of the edge " + edge.Id);
        }

        /// <summary>
        /// True if a binding lets the transition fire; Execute then fires it with that binding.
        /// </summary>
        public bool Find()
        {
            return !blocked && Search(0, new Dictionary<string, string>());
        }

        /// <summary>
        /// Removes the tokens of the binding found from the input places and adds those of the
        /// output inscriptions.
        /// </summary>
        public void Execute()
        {
            foreach (KeyValuePair<ColouredPlace, MultiSet<ColouredDescartesToken>> removal in removals)
                removal.Key.Tokens.Remove(removal.Value);
            foreach (KeyValuePair<ColouredPlace, MultiSet<ColouredDescartesToken>> addition in additions)
                addition.Key.Tokens.Add(addition.Value);
        }

        private bool Search(int index, Dictionary<string, string> binding)
        {
            if (index == patterns.Count)
                return BindFree(0, binding);
            KeyValuePair<ColouredPlace, ColouredTerm> pattern = patterns[index];
            // When all of a pattern's variables are already bound, no token is matched here,
            // because Check tests whether the needed tokens are present.
            if (pattern.Value.Names.All(n => binding.ContainsKey(n) || data.FindVariable(n) == null))
                return Search(index + 1, binding);
            // Each distinct token is tried once, and each attempt starts from a copy of the
            // binding so that a failed match leaves the caller's binding untouched.
            foreach (ColouredDescartesToken token in pattern.Key.Tokens.Select(p => p.Key).ToList())
            {
                Dictionary<string, string> attempt = new Dictionary<string, string>(binding);
                if (pattern.Value.Match(token.ValueString, attempt, data) && Search(index + 1, attempt))
                    return true;
            }
            return false;
        }

        private bool BindFree(int index, Dictionary<string, string> binding)
        {
            if (index == freeVariables.Count)
                return Check(binding);
            ColouredVariable variable = data.FindVariable(freeVariables[index]);
            if (variable.Type == null)
                throw new PetriNetException(ColouredExpression.ErrorCode, string.Format(
                    "The variable {0} of the transition {1} has no token type.", variable.Name, transitionName));
            // This walks the product of the value sets; for example, free variables over types of
            // 2 and 3 values lead to at most 6 calls to Check.
            foreach (string value in variable.Type.GetAllValues())
            {
                binding[variable.Name] = value;
                if (BindFree(index + 1, binding))
                    return true;
            }
            // The variable is unbound again so the caller's binding is as it was before this
            // level.
            binding.Remove(variable.Name);
            return false;
        }

        private bool Check(Dictionary<string, string> binding)
        {
            if (guard != null && !guard.Evaluate(binding))
                return false;
            // Each input arc gets its own multiset, and Execute removes them one after another.
            removals = inputs.Select(a => Evaluate(a, binding)).ToList();
            // Arcs from the same place are summed before the check; for example, two arcs that
            // each need one red token fail on a place that holds only one red token.
            foreach (IGrouping<ColouredPlace, KeyValuePair<ColouredPlace, MultiSet<ColouredDescartesToken>>> place in removals.GroupBy(r => r.Key))
            {
                MultiSet<ColouredDescartesToken> needed = new MultiSet<ColouredDescartesToken>();
                foreach (KeyValuePair<ColouredPlace, MultiSet<ColouredDescartesToken>> removal in place)
                    needed.Add(removal.Value);
                if (!place.Key.Tokens.Contains(needed))
                    return false;
            }
            additions = outputs.Select(a => Evaluate(a, binding)).ToList();
            return true;
        }

        private static KeyValuePair<ColouredPlace, MultiSet<ColouredDescartesToken>> Evaluate(Arc arc, Dictionary<string, string> binding)
        {
            MultiSet<ColouredDescartesToken> tokens = new MultiSet<ColouredDescartesToken>();
            ColouredTokenType type = arc.Place.TokenType;
            foreach (KeyValuePair<int, ColouredTerm> item in arc.Items)
            {
                // The check sits inside the loop, so an arc with no terms on an untyped place
                // gives an empty multiset instead of an error.
                if (type == null)
                    throw new PetriNetException(ColouredExpression.ErrorCode, string.Format(
                        "The coloured place {0} has no token type.", arc.Place.Name));
                // The term's value string is turned into a token of the place's type, and the
                // term's count is added as that token's multiplicity.
                tokens.Add(type.ParseToken(item.Value.Evaluate(binding), arc.Place.Name), item.Key);
            }
            return new KeyValuePair<ColouredPlace, MultiSet<ColouredDescartesToken>>(arc.Place, tokens);
        }
    }
}
