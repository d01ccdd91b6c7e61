/*
 * Exercises coloured Petri nets end to end: declaring token types and variables, firing
 * transitions under guards and arc inscriptions, reporting bad inscriptions, cloning a place into
 * another net, saving and reopening in both file formats, and marking a window changed after a
 * token edit. Most tests start from BuildNet. It gives a fresh net in which edges inscribed x join
 * place p1 through transition t to place p2, so each test can change that net freely. Markings are
 * compared as text made by Marking, which sorts its entries so the order of the underlying
 * collection does not matter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using PetriNetBase;
using PetriNetBase.CPN;
using PetriNetBase.PNException;
using PetriTool;
using Xunit;

namespace PetriDotNet.Tests
{
    public class ColouredNetTests
    {
        /// <summary>
        /// Builds a token from its component values in order. One value gives a plain colour such
        /// as red. Two values give a tuple such as (red,2) for the Pair type.
        /// </summary>
        private static ColouredDescartesToken Token(params string[] values)
        {
            return new ColouredDescartesToken(values);
        }

        private static string Marking(ColouredPlace place, bool initial = false)
        {
            // Each entry is written as count'value and the strings are sorted whole, so the count
            // comes first in the ordering. For example, p1's initial 2 red and 1 green tokens give
            // "1'green 2'red".
            return string.Join(" ", (initial ? place.InitialTokens : place.Tokens)
                .Select(p => p.Value + "'" + p.Key.ValueString).OrderBy(s => s));
        }

        /// <summary>
        /// Colour = {red,green}, x : Colour; p1 (2 red, 1 green) -x-> t -x-> p2.
        /// </summary>
        private static PetriNet BuildNet(out ColouredPlace p1, out ColouredTransition t, out ColouredPlace p2)
        {
            PetriNet net = new PetriNet("n1", "Net1");
            ColouredNetData data = net.ColouredNetData;
            ColouredTokenType colour = data.AddTokenType("Colour", "{red, green}");
            // Pair is declared although no place in this net uses it, so the declaration tests can
            // look it up by name.
            data.AddTokenType("Pair", "Colour x 1..2");
            data.AddVariable("x", colour);
            p1 = net.AddColouredPlace(new Point(50, 50));
            t = net.AddColouredTransition(new Point(100, 50), TransitionOrientation.Vertical);
            p2 = net.AddColouredPlace(new Point(150, 50));
            net.AddColouredEdge(p1, t, new List<Point>());
            net.AddColouredEdge(t, p2, new List<Point>());
            // Both edges carry the same inscription, so one binding of x takes a token of some
            // colour from p1 and puts that same colour into p2.
            foreach (ColouredEdge edge in net.Elements.OfType<ColouredEdge>())
                edge.InscriptionText = "x";
            p1.TokenType = colour;
            p2.TokenType = colour;
            // Initial tokens are kept as a token-to-count map: two reds under one key with count
            // 2, then one green.
            p1.InitialTokens.Add(Token("red"), 2);
            p1.InitialTokens.Add(Token("green"), 1);
            return net;
        }

        [Fact]
        public void DeclarationsAreCheckedAndDuplicatesRefused()
        {
            ColouredPlace p1, p2;
            ColouredTransition t;
            ColouredNetData data = BuildNet(out p1, out t, out p2).ColouredNetData;
            ColouredTokenType colour = data.ComplexTokenTypes.Find("Colour");
            ColouredTokenType pair = data.ComplexTokenTypes.Find("Pair");

            // LongName expands a referenced type together with its value set, so Pair shows
            // Colour's values inline.
            Assert.Equal("Pair: Colour{red,green} x 1..2", pair.LongName);
            // Values are listed with the first component varying slowest: both red pairs come
            // first, then both green pairs.
            Assert.Equal(new[] { "(red,1)", "(red,2)", "(green,1)", "(green,2)" }, pair.GetAllValues());
            Assert.Equal("x : Colour", data.Variables.Single().ToString());
            // A type name that is already declared is refused, even with a different definition.
            Assert.Throws<ArgumentException>(() => data.AddTokenType("Colour", "1..3"));
            // A variable name that is already declared is refused, even with a different type.
            Assert.Throws<ArgumentException>(() => data.AddVariable("x", pair));
            // In order: a repeated enum value, a range whose low end exceeds its high end, a
            // product over an undeclared type, and a name containing a space.
            Assert.Throws<ArgumentException>(() => data.AddTokenType("Bad", "{red, red}"));
            Assert.Throws<ArgumentException>(() => data.AddTokenType("Bad", "3..1"));
            Assert.Throws<ArgumentException>(() => data.AddTokenType("Bad", "Unknown x 1..2"));
            Assert.Throws<ArgumentException>(() => data.AddTokenType("no name", "1..2"));
            // Colour cannot be redefined as Pair, because Pair is itself built on Colour.
            Assert.Throws<ArgumentException>(() => data.ChangeTokenType(colour, "Colour", "Pair"));
            // Renaming Pair to the existing name Colour is refused.
            Assert.Throws<ArgumentException>(() => data.ChangeTokenType(pair, "Colour", "1..2"));
            // Colour is still used here by Pair, by x and by both places, and removing it throws.
            Assert.Throws<ArgumentException>(() => data.RemoveTokenType(colour));

            // A renamed type stays the type of its places and shows its new name.
            data.ChangeTokenType(colour, "Hue", "{red, green, blue}");
            Assert.Same(colour, p1.TokenType);
            // Pair holds the changed type itself, so its long name picks up both the new name and
            // the added value blue.
            Assert.Equal("Pair: Hue{red,green,blue} x 1..2", pair.LongName);
        }

        [Fact]
        public void TokenGameMovesOneMatchingTokenAndHonoursTheGuard()
        {
            ColouredPlace p1, p2;
            ColouredTransition t;
            PetriNet net = BuildNet(out p1, out t, out p2);
            // ResetNet copies the initial marking into the current one. It is called again after
            // each guard change so every round starts from 2 red and 1 green.
            net.ResetNet();
            Assert.Equal(new TransitionNode[] { t }, net.GetEnabledTransitions());
            // With no guard, the firing moved a red token: p1 drops from 2'red to 1'red, and that
            // red appears in p2.
            Assert.True(net.FireTransition(t, false));
            Assert.Equal("1'green 1'red", Marking(p1));
            Assert.Equal("1'red", Marking(p2));
            // Firing changes only the current marking, never the initial one.
            Assert.Equal("1'green 2'red", Marking(p1, true));

            t.Guard = "x = green";
            net.ResetNet();
            Assert.True(net.FireTransition(t, false));
            // The guard allows only x = green, so the single green token moved. With just reds
            // left, t is disabled even though p1 still holds tokens.
            Assert.Equal("2'red", Marking(p1));
            Assert.Equal("1'green", Marking(p2));
            Assert.Empty(net.GetEnabledTransitions());

            // The guard is false for both colours: not (red or green) already fails for every
            // value of Colour.
            t.Guard = "not (x = red or x = green) and x != red";
            net.ResetNet();
            Assert.Empty(net.GetEnabledTransitions());
        }

        /// <summary>
        /// Input 2'(x,1) needs two equal tokens (x,1). Only (green,1) has count 2, so x = green and
        /// both of those tokens leave. The output puts x and one y into colours. y appears on no
        /// input edge and is bound only through the guard y != x, so y = red. This leaves 1'(red,2)
        /// in pairs and 1'green 1'red in colours. The output count 1`y is written with a backquote.
        /// </summary>
        [Fact]
        public void TuplesCountsAndFreeVariablesBindAsWritten()
        {
            PetriNet net = new PetriNet();
            ColouredNetData data = net.ColouredNetData;
            ColouredTokenType colour = data.AddTokenType("Colour", "{red, green}");
            ColouredTokenType pair = data.AddTokenType("Pair", "Colour x 1..2");
            data.AddVariable("x", colour);
            data.AddVariable("y", colour);
            ColouredPlace pairs = net.AddColouredPlace(new Point(50, 50));
            ColouredPlace colours = net.AddColouredPlace(new Point(150, 50));
            ColouredTransition t = net.AddColouredTransition(new Point(100, 50), TransitionOrientation.Vertical);
            pairs.TokenType = pair;
            colours.TokenType = colour;
            pairs.InitialTokens.Add(Token("red", "2"), 1);
            pairs.InitialTokens.Add(Token("green", "1"), 2);
            net.AddColouredEdge(pairs, t, new List<Point>());
            net.AddColouredEdge(t, colours, new List<Point>());
            net.Elements.OfType<ColouredEdge>().First().InscriptionText = "2'(x,1)";
            net.Elements.OfType<ColouredEdge>().Last().InscriptionText = "x + 1`y";
            t.Guard = "y != x";

            net.ResetNet();
            Assert.True(net.FireTransition(t, false));
            Assert.Equal("1'(red,2)", Marking(pairs));
            Assert.Equal("1'green 1'red", Marking(colours));
            // No (c,1) token with count 2 remains, so no binding enables t any more.
            Assert.False(t.HasEnablingMarking());
        }

        [Fact]
        public void FaultyInscriptionsAndGuardsAreReported()
        {
            ColouredPlace p1, p2;
            ColouredTransition t;
            PetriNet net = BuildNet(out p1, out t, out p2);
            ColouredEdge output = net.Elements.OfType<ColouredEdge>().Last();
            // A guard or inscription that does not parse is refused at the moment it is assigned.
            Assert.Throws<PetriNetException>(() => t.Guard = "x = ");
            Assert.Throws<PetriNetException>(() => output.InscriptionText = "2'x +");
            Assert.Throws<PetriNetException>(() => output.InscriptionText = "x; y");

            // "blue" parses but is not a value of Colour. The error only appears when enabling is
            // evaluated, and the message names the offending value.
            output.InscriptionText = "blue";
            net.ResetNet();
            PetriNetException error = Assert.Throws<PetriNetException>(() => net.GetEnabledTransitions());
            Assert.Contains("blue", error.ErrorMessage);

            output.InscriptionText = "x";
            // With p2 untyped, the output inscription x has no type to produce, and evaluation
            // throws.
            p2.TokenType = null;
            net.ResetNet();
            Assert.Throws<PetriNetException>(() => net.GetEnabledTransitions());
        }

        [Fact]
        public void CloneCopiesTheMarkingAndKeepsTheTypeByName()
        {
            ColouredPlace p1, p2;
            ColouredTransition t;
            BuildNet(out p1, out t, out p2);
            PetriNet other = new PetriNet();
            other.ColouredNetData.AddTokenType("Colour", "{red, green}");

            // The clone's token type is looked up by name in the target net, so the copy gets
            // other's own Colour object.
            ColouredPlace copy = (ColouredPlace)p1.Clone(other);
            // Adding tokens to the copy leaves p1's initial marking as it was, so the token map is
            // not shared with the clone.
            copy.InitialTokens.Add(Token("green"), 5);
            Assert.Equal("1'green 2'red", Marking(p1, true));
            Assert.Same(other.ColouredNetData.ComplexTokenTypes.Find("Colour"), copy.TokenType);
        }

        [Fact]
        public void ColouredNetSurvivesPnmlAndBinaryFiles()
        {
            // Each format gets its own freshly built net, because the loop body rebuilds
            // everything.
            foreach (string extension in new[] { ".pnml", ".pn" })
            {
                ColouredPlace p1, p2;
                ColouredTransition t;
                PetriNet net = BuildNet(out p1, out t, out p2);
                t.Guard = "x = green";
                PetriNet loaded = FileTests.SaveAndOpen(net, extension);

                ColouredNetData data = loaded.ColouredNetData;
                // Both types come back in declaration order, and Pair still refers to Colour.
                Assert.Equal(new[] { "Colour: {red,green}", "Pair: Colour{red,green} x 1..2" },
                    data.ComplexTokenTypes.Select(c => c.LongName));
                Assert.Equal("x : Colour", data.Variables.Single().ToString());
                ColouredPlace[] places = loaded.Elements.OfType<ColouredPlace>().ToArray();
                // Places are read back in the order they were added, so index 0 is p1 and index 1
                // is p2.
                Assert.Equal("1'green 2'red", Marking(places[0], true));
                // p2's type is the loaded Colour object itself, not a separate copy with the same
                // name.
                Assert.Same(data.ComplexTokenTypes[0], places[1].TokenType);
                Assert.Equal(new[] { "x", "x" }, loaded.Elements.OfType<ColouredEdge>().Select(e => e.InscriptionText));
                ColouredTransition transition = loaded.Elements.OfType<ColouredTransition>().Single();
                Assert.Equal("x = green", transition.Guard);

                loaded.ResetNet();
                // The reloaded guard still restricts firing: only the green token moves to p2.
                Assert.True(loaded.FireTransition(transition, false));
                Assert.Equal("1'green", Marking(places[1]));
            }
        }

        [Fact]
        public void EditingTheTokensOfAColouredPlaceMarksTheNetChanged()
        {
            FormMain main;
            // The window is never shown; the net is edited directly through its child window.
            FormChild child = EditingTests.NewChild(out main);
            PetriNet net = child.GetActualNet();
            ColouredPlace place = net.AddColouredPlace(new Point(50, 50));
            place.TokenType = net.ColouredNetData.AddTokenType("Colour", "{red, green}");
            // In token mode, a click on a coloured place opens a dialog. The Dialogs scope answers
            // it by pressing btnOK.
            child.SetDrawStateToken();
            using (new AddinTests.Dialogs(f => FormsTests.Find<System.Windows.Forms.Button>(f, "btnOK").PerformClick()))
                EditingTests.Click(child, 50, 50);
            // A trailing asterisk in the title marks unsaved changes.
            Assert.EndsWith("*", child.Text);
            main.Dispose();
        }
    }
}
