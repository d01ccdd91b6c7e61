/*
 * Saves and loads Petri nets in two formats chosen by file extension: a binary stream (a version
 * header followed by the net, read back through a binder that limits which types may be created)
 * or PNML/EPNML XML. It also writes a rendered net bitmap to an image file. The public entry
 * points wrap the private readers and writers and turn exceptions into message boxes with a false
 * result. XML loading reads the root net's global data, places, transitions and arcs, then
 * recurses into each page as a subnet. The recursion shares one id dictionary and the static
 * counters and progress form, and a static abort flag, set through Abort, lets the loading loops
 * stop early.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Drawing;
using System.Reflection;
using PetriNetBase;
using PetriNetBase.PNException;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Linq;
using PetriNetBase.Sensitivity;
using PetriTool.InfoMessage;
using PetriNetBase.Mtff;
using PetriNetBase.Reward;
using PetriNetBase.CPN;

namespace PetriTool
{
    public static class FileHandlingHelper
    {
        /// <summary>
        /// Reset to false at the start of each XML load. ReadEPNML checks it after every 17th
        /// root-level place, transition and edge and before each page. Because it is static,
        /// leaving it set from an earlier load would stop the next load at its first check, which
        /// is why ReadEPNML clears it.
        /// </summary>
        static bool abort = false;
        public const string ToolName = "Petri.NET";

        /// <summary>
        /// Running counts shown in the progress form. ReadEPNML zeroes them and ReadEPNMLSubnet
        /// only increments them, so counts from subnets add onto the root net's counts. For
        /// example, 20 root places and 5 places in a page show as 25.
        /// </summary>
        static int places;
        static int transitions;
        static int others;
        static int edges;

        /// <summary>
        /// Created and shown by ReadEPNML. ReadEPNMLSubnet uses it directly, so a subnet may only
        /// be read after ReadEPNML has created the form. It is hidden by ReadEPNML on success and
        /// by OpenPetriNetFromEPNML on failure.
        /// </summary>
        static FormNetLoading formLoading;

        /// <summary>
        /// Only sets the flag; the running load stops at its next check and returns false. The net
        /// passed in keeps whatever places, transitions and edges were added before that point.
        /// </summary>
        public static void Abort()
        {
            abort = true;
        }

        /// <summary>
        /// Read from the executing assembly on every access; this is the same value the binary
        /// writer puts in front of each saved net.
        /// </summary>
        public static Version ToolVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }

        /// <summary>
        /// Writes two objects back to back: first the assembly Version, then the net.
        /// OpenPetriNetFromBinary deserializes them in the same order, so the two must stay in
        /// step. The backup is taken before the file is opened, so the previous contents are copied
        /// before being overwritten.
        /// </summary>
        private static bool SavePetriNetToBinary(string FileName, PetriNet pn)
        {
            MakeBackupOfLastVersion(FileName);
            using (System.IO.FileStream ostream = System.IO.File.OpenWrite(FileName))
                if (ostream != null)
                {
                    BinaryFormatter bFormat = new BinaryFormatter();
                    bFormat.Serialize(ostream, Assembly.GetExecutingAssembly().GetName().Version);
                    bFormat.Serialize(ostream, pn);
                    ostream.Close();
                    return true;
                }

            string messageTitle = "Cannot save file";
            string message = "Error occured during saving file : file stream could not be opened.\nFile could not be saved.";
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            MessageBox.Show(message, messageTitle, buttons, MessageBoxIcon.Error);
            return false;
        }

        private static bool ThisVersionOrEarlier(string versionString)
        {
            Version v = new Version(versionString);
            Version current = Assembly.GetExecutingAssembly().GetName().Version;

            return v <= current;
        }

        /// <summary>
        /// Saving a given Petri net with a given filename.
        /// </summary>
        /// <param name="pn">Petri net to be saved</param>
        /// <param name="FileName">Filename where the Petri net should be saved.</param>
        /// <returns>True upon successfull saving, false if an error has occured.</returns>
        public static bool SavePetriNet(PetriNet pn, string FileName)
        {
            // The extension test is an exact, case-sensitive string comparison, so "net.PNML" goes
            // to the binary writer. Any extension other than .pnml or .epnml, including none, is
            // written as binary.
            try
            {
                if (Path.GetExtension(FileName) == ".pnml" || Path.GetExtension(FileName) == ".epnml")
                    return SavePetriNetToEPNMLNew(FileName, pn);
                else
                    return SavePetriNetToBinary(FileName, pn);
            }
            catch (PetriNetException ex)
            {
                InfoMessageHelper.ShowErrorExceptionMessage(ex);
                return false;
            }
            catch (Exception e)
            {
                string messageTitle = "Cannot save file";
                string message = "Error occured during saving file : " + e.Message + "\nFile could not be saved.";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                MessageBox.Show(message, messageTitle, buttons, MessageBoxIcon.Error);
                Feedback.FeedbackQuestion();
                return false;
            }
        }

        /// <summary>
        /// Save a given Petri net. A file dialog box will be opened.
        /// </summary>
        /// <param name="pn">Petri net to be saved.</param>
        /// <param name="FileName">Filename where the Petri net had been saved. "" if no file was chosen.</param>
        /// <returns>True upon successfull saving, false otherwise.</returns>
        public static bool SavePetriNetAs(PetriNet pn, out string FileName)
        {
            // Set before the dialog opens so that a cancelled dialog leaves the out value empty
            // rather than unassigned.
            FileName = "";
            try
            {
                SaveFileDialog saveDlg = new SaveFileDialog();

                saveDlg.Filter = "PetriDotNet files (*.pn)|*.pn|PNML files (*.pnml)|*.pnml|All files (*.*)|*.*";
                // The setting is zero-based while FilterIndex is one-based. A stored 0 preselects
                // the .pn filter and 1 preselects .pnml.
                saveDlg.FilterIndex = Properties.Settings.Default.DefaultFileType +1;
                saveDlg.RestoreDirectory = true;

                if (saveDlg.ShowDialog() == DialogResult.OK)
                {
                    // Assigned before writing, so the caller still gets the chosen path when the
                    // save itself fails.
                    FileName = saveDlg.FileName;
                    // The dialog offers no .epnml filter, but a typed name ending in .epnml still
                    // goes to the XML writer.
                    if (Path.GetExtension(saveDlg.FileName) == ".pnml" || Path.GetExtension(saveDlg.FileName) == ".epnml")
                        return SavePetriNetToEPNMLNew(saveDlg.FileName, pn);
                    else
                        return SavePetriNetToBinary(saveDlg.FileName, pn);

                }
                // Reached only when the dialog is cancelled.
                return false;
            }
            catch (PetriNetException ex)
            {
                InfoMessageHelper.ShowErrorExceptionMessage(ex);
                return false;
            }
            catch (Exception e)
            {
                string messageTitle = "Cannot save file";
                string message = "Error occured during saving file : " + e.Message + "\nFile could not be saved.";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                MessageBox.Show(message, messageTitle, buttons, MessageBoxIcon.Error);
                Feedback.FeedbackQuestion();
                return false;
            }            
        }

        #region Save and Load

        /// <summary>
        /// Lets a .pn file create only the types a saved net holds: those of this assembly and
        /// the framework's lists, dictionaries, Guid, Version, Point and Color. Any other type
        /// stops the loading as an invalid file.
        /// </summary>
        private sealed class NetFileBinder : SerializationBinder
        {
            /// <summary>
            /// Holds generic type definitions, which Allowed compares against after reducing a
            /// closed generic to its definition. The comparer entry is the generic definition of
            /// whatever type the runtime uses for the default string equality comparer. This lets
            /// dictionaries serialized with that default comparer be bound.
            /// </summary>
            private static readonly Type[] frameworkTypes = { typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>),
                EqualityComparer<string>.Default.GetType().GetGenericTypeDefinition(), typeof(Guid), typeof(Version), typeof(Point), typeof(Color) };

            /// <summary>
            /// Resolves the assembly-qualified name through Type.GetType. A type that cannot be
            /// resolved, or one that Allowed rejects, throws a SerializationException. OpenPetriNet
            /// reports that as an invalid .pn file.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !Allowed(type))
                    throw new SerializationException("The file holds a type that is not part of a Petri net: " + typeName);
                return type;
            }

            /// <summary>
            /// Works recursively. Arrays are judged by their element type, and a closed generic
            /// needs its definition and every type argument to pass. For example,
            /// Dictionary&lt;string, List&lt;int&gt;&gt; passes, while List&lt;Type&gt; fails
            /// because Type is neither primitive, listed, nor from the net's assembly.
            /// </summary>
            private static bool Allowed(Type type)
            {
                if (type.IsArray)
                    return Allowed(type.GetElementType());
                if (type.IsGenericType && !type.IsGenericTypeDefinition)
                    return Allowed(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(Allowed);
                // Types from the assembly that defines PetriNet are accepted unless they are
                // delegates. Primitives, string and the listed framework types are accepted from
                // anywhere.
                return type.IsPrimitive || type == typeof(string) || frameworkTypes.Contains(type)
                    || (type.Assembly == typeof(PetriNet).Assembly && !typeof(Delegate).IsAssignableFrom(type));
            }
        }

        /// <summary>
        /// The binder is attached before the first Deserialize, so the version header is also bound
        /// through it; Version is in its list. A file from a later version is refused. A different
        /// major or minor number only warns and then loads. A file whose major and minor match
        /// loads silently, whatever its build or revision.
        /// </summary>
        private static bool OpenPetriNetFromBinary(string FileName, ref PetriNet pn)
        {
            using (FileStream istream = new FileStream(FileName, FileMode.Open, FileAccess.Read))
            {
                BinaryFormatter bFormatIn = new BinaryFormatter();
                bFormatIn.Binder = new NetFileBinder();

                Version objVersion = (Version)bFormatIn.Deserialize(istream);

                // For example, with current version 2.3.5: a file from 2.4.0 is refused, one from
                // 2.2.9 loads after a warning, and one from 2.3.1 loads with no message.
                if (objVersion > Assembly.GetExecutingAssembly().GetName().Version)
                {
                    string messageTitle = "Cannot open file";
                    string message = "This Petri net was created with a later version of PetriDotNet, therefore cannot be opened." +
                        "\nCurrent version: " + Assembly.GetExecutingAssembly().GetName().Version.ToString() +
                        "\nFile created with version: " + objVersion.ToString();
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message, messageTitle, buttons, MessageBoxIcon.Error);
                    return false;
                }

                else if (objVersion.Major != Assembly.GetExecutingAssembly().GetName().Version.Major
                    || objVersion.Minor != Assembly.GetExecutingAssembly().GetName().Version.Minor)
                {
                    string messageTitle = "Warning";
                    string message = "This Petri net was created with a previous version of PetriDotNet, therefore it may content errors." +
                        "\nCurrent version: " + Assembly.GetExecutingAssembly().GetName().Version.ToString() +
                        "\nFile created with version: " + objVersion.ToString();
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message, messageTitle, buttons, MessageBoxIcon.Warning);
                }

                pn = (PetriNet)bFormatIn.Deserialize(istream);
                istream.Close();
                // Run on the loaded net before it is returned, as the XML reader also does after
                // it finishes building a net.
                pn.RefreshNextId();
                pn.FileName = FileName;
                return true;
            }
        }

        /// <summary>
        /// ReadEPNML leaves the message empty when the load was aborted or when it has already
        /// shown a PetriNetException dialog. In those cases no second box appears. The progress
        /// form is hidden here because those failure paths return with it still shown.
        /// </summary>
        private static bool OpenPetriNetFromEPNML(string FileName, ref PetriNet pn)
        {
            string message = "";
            if (!ReadEPNML(FileName, ref pn, out message))
            {
                if (message != "")
                {
                    string message2 = "Cannot open file: invalid EPNML file.\nFollowing error occured: " + message;
                    string messageTitle = "Cannot open file";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBox.Show(message2, messageTitle, buttons, MessageBoxIcon.Error);
                }
                if (formLoading != null)
                    formLoading.Hide();
                return false;
            }
            else
            {
                pn.FileName = FileName;
                return true;                
            }
        }

        /// <summary>
        /// .xml files are also sent to the XML reader when opening. ReadEPNML catches its own
        /// exceptions, so the catches below mostly see failures from the binary reader.
        /// </summary>
        public static bool OpenPetriNet(string FileName, ref PetriNet pn)
        {
            try
            {
                if (Path.GetExtension(FileName) == ".pnml" || Path.GetExtension(FileName) == ".epnml" ||
                    Path.GetExtension(FileName) == ".xml")
                    return OpenPetriNetFromEPNML(FileName, ref pn);
                else
                    return OpenPetriNetFromBinary(FileName, ref pn);
            }

            catch (PetriNetException ex)
            {
                InfoMessageHelper.ShowErrorExceptionMessage(ex);
                return false;
            }
            catch (System.Runtime.Serialization.SerializationException e)
            {
                string message = "Cannot open file: invalid .pn file.\nFollowing error occured: " + e.Message;

                string messageTitle = "Cannot open file";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                MessageBox.Show(message, messageTitle, buttons, MessageBoxIcon.Error);
                Feedback.FeedbackQuestion();
                return false;
            }
            catch (Exception e)
            {
                string messageTitle = "Cannot open file";
                string message = "Error occured during opening file: " + e.Message + "\nFile could not be opened.";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                MessageBox.Show(message, messageTitle, buttons, MessageBoxIcon.Error);
                Feedback.FeedbackQuestion();
            }

            // Reached only after the general catch has reported the error.
            return false;
        }

        #endregion

        #region Save as Bitmap

        /// <summary>
        /// Passing null makes the two-argument overload ask for a file name through a dialog.
        /// </summary>
        public static void SavePetriNetToBitmap(Bitmap bmp)
        {
            SavePetriNetToBitmap(bmp, null);
        }

        /// <summary>
        /// Saves the given bitmap into an image file.
        /// </summary>
        /// <param name="bmp">Bitmap with the image of the Petri net.</param>
        /// <param name="filename">Filename of the image file. If not given, a dialog window will be opened.</param>
        public static void SavePetriNetToBitmap(Bitmap bmp, string filename)
        {
            try
            {
                // A null name opens a save dialog. If the dialog is cancelled the name stays null
                // and nothing is written.
                if (filename == null)
                {
                    SaveFileDialog ofd = new SaveFileDialog();                    
                    ofd.Filter = "PNG files (*.png)|*.png|All files (*.*)|*.*";
                    ofd.FilterIndex = 1;
                    ofd.RestoreDirectory = true;

                    if (ofd.ShowDialog() == DialogResult.OK)
                    {
                        filename = ofd.FileName;
                    }
                }

                // Image.Save with only a path does not pick the encoder from the extension. The
                // chosen name decides where the file goes, not its image format.
                if (filename != null)
                    bmp.Save(filename);
            }
            catch (PetriNetException ex)
            {
                InfoMessageHelper.ShowErrorExceptionMessage(ex);
            }
            catch (Exception e)
            {
                string messageTitle = "Cannot save file";
                string message = "Error occured during saving file : " + e.Message + "\nFile could not be saved.";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                MessageBox.Show(message, messageTitle, buttons, MessageBoxIcon.Error);
                Feedback.FeedbackQuestion();
            }

        }
        #endregion

        #region EPNML

        /// <summary>
        /// Adds a subnet and a coarse transition for it to the parent, then fills the coarse
        /// transition from its toolspecific data. It then reads, in order, the reference places,
        /// places, transitions and arcs, and finally recurses into nested pages. The shared id
        /// dictionary lets an arc refer to any node read earlier at any level. A duplicate id shows
        /// a box, and the following Dictionary.Add then throws, which makes ReadEPNML fail the
        /// whole load with that exception's message.
        /// </summary>
        private static bool ReadEPNMLSubnet(XmlNode actual, PetriNet parent, Dictionary<string, Node> idDictionary, XmlNamespaceManager nsmgr)
        {
            //nyitány:
            //subnet ID
            string id = actual.Attributes["id"].InnerText;
            //subnet létrehozása:
            PetriNet pn =  parent.AddSubnet(id, id);

            //coarse transition létrehozása:
            CoarseTransition ct = parent.AddCoarseTransition(new System.Drawing.Point(100, 100), pn);
            // If the toolspecific or coarsetransition element is missing, the resulting exception
            // is swallowed here. The coarse transition then keeps what AddCoarseTransition gave
            // it, including position 100,100, or whatever was set before the failure.
            try
            {
                XmlNode toolspecific = XmlHelper.GetToolspecificNode(actual.ChildNodes);
                XmlNode coarseTransitionNode = toolspecific["coarsetransition"];

                ct.Id = coarseTransitionNode.Attributes["id"].InnerText;
                // Without a name element the coarse transition takes the subnet's id as its name.
                if (coarseTransitionNode["name"] != null)
                    ct.Name = XmlHelper.GetTextOrValue(coarseTransitionNode["name"]);
                else
                    ct.Name = id;

                //Töltet:
                try
                {
                    XmlNode graphics = coarseTransitionNode["graphics"];
                    // Each graphics property has its own try so that one bad or missing value does
                    // not discard the others. A colour that ColorTranslator.FromHtml cannot parse
                    // leaves the existing colour in place.
                    ct.FillColor = System.Drawing.ColorTranslator.FromHtml(graphics["fill"].Attributes["color"].InnerText);
                }
                catch
                {
                }

                //Körvonal:
                try
                {
                    XmlNode graphics = coarseTransitionNode["graphics"];
                    ct.BorderColor = System.Drawing.ColorTranslator.FromHtml(graphics["line"].Attributes["color"].InnerText);
                }
                catch
                {
                }



                //Pozíció:
                try
                {
                    XmlNode graphics = coarseTransitionNode["graphics"];
                    int x = int.Parse(graphics["position"].Attributes["x"].InnerText);
                    int y = int.Parse(graphics["position"].Attributes["y"].InnerText);
                    ct.Coordinate = new System.Drawing.Point(x, y);
                }
                catch
                {
                    // A missing or non-integer coordinate puts the coarse transition back at the
                    // default 100,100.
                    ct.Coordinate = new System.Drawing.Point(100, 100);
                }

                //Szoveg pozicio:
                try
                {
                    // Enum.Parse is case-sensitive here, so the text must match a Directions
                    // member name exactly. Anything else keeps the current alignment.
                    ct.TextAlign = (Directions)System.Enum.Parse(typeof(Directions), coarseTransitionNode["textalign"].InnerText);
                }
                catch
                {
                }

                try
                {
                    // Only the exact text "false" hides the name. Any other value, or a missing
                    // element (through the catch), shows it.
                    if (coarseTransitionNode["textvisible"].Attributes["visible"].InnerText == "false")
                        ct.NameVisible = false;
                    else
                        ct.NameVisible = true;
                }
                catch
                {
                    ct.NameVisible = true;
                }
            }
            catch
            {

            }

            // The referenced place is looked up from the root net, so it may belong to any level.
            // It must already exist, which holds for places of enclosing nets because each net's
            // places are read before its pages. The node is cast to Place, so the refid must name
            // a place.
            foreach (XmlNode atNode in actual.SelectNodes("x:referencePlace", nsmgr))
            {
                string refId = atNode.Attributes["refid"].InnerText;
                Node actualRefNode;
                pn.GetRootNet().GetNodeById(refId, out actualRefNode);

                VisualEdge edge;
                ReferencePlace refPin;
                // Built in the net that holds the referenced place and linked to this subnet's
                // coarse transition. The out edge receives the stored bend points below.
                actualRefNode.ContainingNet.CreateReferencePlaceInSubnet((Place)actualRefNode, ct, VisualEdge.VisualEdgeDirection.Ambiguous, null, out refPin, out edge);
                refPin.Id = atNode.Attributes["id"].InnerText;

                refPin.LoadPropertiesFromPNML(atNode);

                XmlNode toolspecific = XmlHelper.GetToolspecificNode(atNode.ChildNodes);

                try
                {
                    // Only children named position become bend points, added in document order. A
                    // missing visualedge element leaves the edge straight.
                    foreach (XmlNode tooltipNode in toolspecific["visualedge"].ChildNodes)
                        if (tooltipNode.LocalName == "position")
                            edge.Points.Add(XmlHelper.GetPointFromNode(tooltipNode));
                }
                catch { }

                try
                {
                    if (toolspecific["textvisible"].GetAttribute("visible") == "false")
                        refPin.NameVisible = false;
                    else
                        refPin.NameVisible = true;
                }
                catch { }

            }



            // Places use the same rules as in the root net: a type child marks a coloured place.
            // The counters carry on from previous levels because they are not reset here.
            foreach (XmlNode atNode in actual.SelectNodes("x:place", nsmgr))
            {
                Node place;
                if (atNode["type"] == null)
                {
                    Place pTemp = new Place(pn, atNode);
                    pn.AddPlace(pTemp);
                    place = pTemp;
                }
                else
                {
                    ColouredPlace cpTemp = new ColouredPlace(pn, atNode);
                    pn.AddColouredPlace(cpTemp);
                    place = cpTemp;
                }
                // The box only warns. The Add below still throws on the duplicate key and ends the
                // load.
                if (idDictionary.ContainsKey(place.Id))
                { 
                    MessageBox.Show("Error! Already contains place with ID: " + place.Id);
                }
                idDictionary.Add(place.Id, place);
                places++;
                // Progress is refreshed after every 17th item of a kind. This reader does not
                // check the abort flag; only the root-level loops and the page loop in ReadEPNML
                // do.
                if (places % 17 == 0)
                {
                    formLoading.ShowLoadedItems(places, pnElementType.etPlace);
                }
            }
            // Final refresh so that a total that is not a multiple of 17 is still shown.
            formLoading.ShowLoadedItems(places, pnElementType.etPlace);
            foreach (XmlNode atNode in actual.SelectNodes("x:transition", nsmgr))
            {
                Node transition;
                // A condition child marks a coloured transition.
                if (atNode["condition"] == null)
                {
                    Transition transTemp = new Transition(pn, atNode);
                    pn.AddTransition(transTemp);
                    transition = transTemp;
                }
                else
                {
                    ColouredTransition ctTemp = new ColouredTransition(pn, atNode);
                    pn.AddColouredTransition(ctTemp);
                    transition = ctTemp;
                }
                if (idDictionary.ContainsKey(transition.Id))
                { 
                    MessageBox.Show("Error! Already contains transition with ID: " + transition.Id);
                }
                idDictionary.Add(transition.Id, transition);
                transitions++;
                if (transitions % 17 == 0)
                {
                    formLoading.ShowLoadedItems(transitions, pnElementType.etTransition);
                }
            }
            formLoading.ShowLoadedItems(transitions, pnElementType.etTransition);
            foreach (XmlNode atNode in actual.SelectNodes("x:arc", nsmgr))
            {
                Edge edge;
                // An hlinscription child marks a coloured edge. Source and target are resolved
                // through the shared id dictionary.
                if (atNode["hlinscription"] == null)
                    edge = new Edge(pn, atNode, idDictionary);
                else
                    edge = new ColouredEdge(pn, atNode, idDictionary);
                // An arc whose endpoints did not resolve is left out of the net. A warning appears
                // only when its weight is non-zero, so zero-weight arcs with unknown ends are
                // dropped silently.
                if (edge.Source == null || edge.Target == null)
                {
                    if (edge.Weight != 0)
                        MessageBox.Show(string.Format("Unknown source or target at the {0} edge. This edge has been skipped but the loading will be continued.", edge.Id));
                }
                else
                {
                    pn.AddEdge(edge);
                    edges++;
                    if (edges % 17 == 0)
                    {
                        formLoading.ShowLoadedItems(edges, pnElementType.etEdge);
                    }
                }
            }
            formLoading.ShowLoadedItems(edges, pnElementType.etEdge);

            // Nested pages are matched by local name in any namespace, unlike the root, which uses
            // the x prefix. Each one becomes a subnet of this subnet.
            foreach (XmlNode node in actual.ChildNodes)
            {
                if(node.LocalName == "page" ){
                    ReadEPNMLSubnet(node, pn, idDictionary, nsmgr);
                }
            }

            // Failures surface as exceptions, which ReadEPNML catches, rather than as a false
            // result.
            return true;
        }

        /// <summary>
        /// Fills the given net from the file. It returns false with the error text in message for
        /// most failures. It returns false with an empty message when the load was aborted or when
        /// a PetriNetException was already shown here.
        /// </summary>
        private static bool ReadEPNML(string FileName, ref PetriNet pn, out string message)
        {   
            message = "";
            try
            {
                System.IO.FileStream fsIn = System.IO.File.Open(FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                if (fsIn != null)
                {
                    XmlDocument doc = new XmlDocument();
                    XmlReader read = XmlReader.Create(fsIn, null);
                    // The stream is closed right after parsing, whether or not Load throws.
                    try { doc.Load(read); }
                    finally { fsIn.Close(); }
                    XmlElement rootElement = doc.DocumentElement;
                    XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                    // Binding x to the root element's namespace URI lets the XPath queries below
                    // match elements written in the document's default namespace.
                    nsmgr.AddNamespace("x", rootElement.NamespaceURI);

                    //Input: rootElement
                    //Output: PetriNet pn

                    XmlNode netRoot = rootElement.GetElementsByTagName("net")[0];
                    pn.Id = netRoot.Attributes["id"].InnerText;
                    if (netRoot["name"] != null)
                        pn.Name = XmlHelper.GetTextOrValue(netRoot["name"]);
                    else
                        pn.Name = "Net";

                    //K2 esetén a globális adatok (pl. timed) nem a net nodeba vannak, hanem beépítve az első page-be

                    // A net of this tool always holds its own toolspecific data, even when its root net
                    // holds only coarse transitions.
                    if (netRoot.SelectNodes("x:place", nsmgr).Count == 0 && netRoot.SelectNodes("x:transition", nsmgr).Count == 0
                        && netRoot.SelectNodes("x:page", nsmgr).Count > 0 && XmlHelper.GetToolspecificNode(netRoot.ChildNodes) == null)
                        netRoot = netRoot.SelectNodes("x:page", nsmgr)[0];
                    

                    // From here on netRoot may be the first page. If so, the global data, places,
                    // transitions, arcs and nested pages below are all read from that page, and
                    // its contents become the root net rather than a subnet.
                    XmlNode toolspecific = XmlHelper.GetToolspecificNode(netRoot.ChildNodes);

                    if (toolspecific != null)
                    {
                        if (toolspecific["globalcode"] != null)
                        {
                            pn.GlobalCode = toolspecific["globalcode"].InnerText;
                        }

                        // Each configuration block is deserialized only when its tag is present.
                        // An absent tag leaves the net's existing collection untouched.
                        if (toolspecific["reward-configs"] != null)
                        {
                            StateRewardConfigurationCollection src = GetObjectFromXml<StateRewardConfigurationCollection>(
                                toolspecific, "reward-configs");
                            pn.StateRewardConfigurationCollection = src;
                        }

                        if (toolspecific["event-reward-configs"] != null)
                        {
                            EventRewardConfigurationCollection src = GetObjectFromXml<EventRewardConfigurationCollection>(
                               toolspecific, "event-reward-configs");
                            pn.EventRewardConfigurationCollection = src;
                        }

                        if (toolspecific["complex-reward-configs"] != null)
                        {
                            ComplexRewardConfigurationCollection src = GetObjectFromXml<ComplexRewardConfigurationCollection>(
                               toolspecific, "complex-reward-configs");
                            pn.ComplexRewardConfigurationCollection = src;
                        }

                        if (toolspecific["mtff-failure-configs"] != null)
                        {
                            MtffFaultConfigurationCollection src = GetObjectFromXml<MtffFaultConfigurationCollection>(
                               toolspecific, "mtff-failure-configs");
                            pn.MtffFailureConfigurationCollection = src;
                        }

                        if (toolspecific["sensitivity-parameters"] != null)
                        {
                            SensitivityNetParameterCollection src = GetObjectFromXml<SensitivityNetParameterCollection>(
                                toolspecific, "sensitivity-parameters");
                            pn.SensitivityNetParameterCollection = src;
                        }

                        if (toolspecific["sensitivity-configs"] != null)
                        {
                            SensitivityConfigurationCollection src = GetObjectFromXml<SensitivityConfigurationCollection>(
                                toolspecific, "sensitivity-configs");
                            pn.SensitivityConfigurationCollection = src;
                        }

                        // Depends on sensitivity-configs having been read just above. The name
                        // must match exactly. No match sets null, while two configurations sharing
                        // the name make SingleOrDefault throw, which fails the load.
                        if (toolspecific["current-sensitivity-config"] != null)
                        {
                            string name = toolspecific["current-sensitivity-config"].InnerText;
                            pn.CurrentSensitivityConfiguration = 
                                pn.SensitivityConfigurationCollection.SingleOrDefault(sc => sc.Name == name);
                        }

                        
                    }

                    #region Coloured Petri Net
                    XmlNode declarationNode = netRoot["declaration"];
                    if (declarationNode != null)
                    {
                        pn.ColouredNetData = new ColouredNetData(pn, declarationNode);
                    }
                    #endregion

                    // Both the flag and the counters are static, so they are cleared here before
                    // any node is read. Otherwise state from an earlier load would leak into this
                    // one.
                    abort = false;
                    formLoading = new FormNetLoading();
                    formLoading.Show();
                    
                    others =  edges = transitions = places = 0;

                    Dictionary<string, Node> idDictionary = new Dictionary<string, Node>();


                    // The root net's places are read first, then its transitions, then its arcs.
                    // Arcs resolve their endpoints through idDictionary, so every node they name
                    // must already be in it.
                    foreach (XmlNode atNode in netRoot.SelectNodes("x:place", nsmgr))
                    {
                        Node place;
                        if (atNode["type"]==null)
                        {
                            Place pTemp = new Place(pn, atNode);
                            pn.AddPlace(pTemp);
                            place = pTemp;
                        }
                        else
                        {
                            ColouredPlace cpTemp = new ColouredPlace(pn, atNode);
                            pn.AddColouredPlace(cpTemp);
                            place = cpTemp;
                        }
                        if (idDictionary.ContainsKey(place.Id))
                        { 
                            MessageBox.Show("Error! Already contains place with ID: " + place.Id);
                        }
                        idDictionary.Add(place.Id, place);
                        places++;
                        if (places % 17 == 0)
                        {
                            formLoading.ShowLoadedItems(places, pnElementType.etPlace);
                            // The flag is tested only at progress points. After Abort, up to 16
                            // more items may be added before the load returns false with the
                            // progress form still shown.
                            if (abort)
                                return false;
                        }
                    }

                    formLoading.ShowLoadedItems(places, pnElementType.etPlace);

                    foreach (XmlNode atNode in netRoot.SelectNodes("x:transition", nsmgr))
                    {
                        Node transition;
                        if (atNode["condition"] == null)
                        {
                            Transition transTemp = new Transition(pn, atNode);
                            pn.AddTransition(transTemp);
                            transition = transTemp;
                        }
                        else
                        {
                            ColouredTransition ctTemp = new ColouredTransition(pn, atNode);
                            pn.AddColouredTransition(ctTemp);
                            transition = ctTemp;
                        }

                        if (idDictionary.ContainsKey(transition.Id))
                        { 
                            MessageBox.Show("Error! Already contains transition with ID: " + transition.Id);
                        }
                        idDictionary.Add(transition.Id, transition);
                        transitions++;
                        if (transitions % 17 == 0)
                        {
                            formLoading.ShowLoadedItems(transitions, pnElementType.etTransition);
                            if (abort)
                                return false;
                        }
                    }

                    formLoading.ShowLoadedItems(transitions, pnElementType.etTransition);

                    foreach (XmlNode atNode in netRoot.SelectNodes("x:arc", nsmgr))
                    {
                        Edge edge;
                        if (atNode["hlinscription"] == null)
                            edge = new Edge(pn, atNode, idDictionary);
                        else
                            edge = new ColouredEdge(pn, atNode, idDictionary);
                        if (edge.Source == null || edge.Target == null)
                        {
                            if (edge.Weight != 0)
                                MessageBox.Show(string.Format("Unknown source or target at the {0} edge. This edge has been skipped but the loading will be continued.", edge.Id));
                        }
                        else
                        {
                            pn.AddEdge(edge);
                            edges++;
                            if (edges % 17 == 0)
                            {
                                formLoading.ShowLoadedItems(edges, pnElementType.etEdge);
                                if (abort)
                                    return false;
                            }
                        }
                    }

                    formLoading.ShowLoadedItems(edges, pnElementType.etEdge);

                    // The abort flag is also checked before each page, but not inside a page's own
                    // recursion.
                    foreach (XmlNode atNode in netRoot.SelectNodes("x:page", nsmgr))
                    {
                        if (abort)
                            return false;

                        ReadEPNMLSubnet(atNode, pn, idDictionary, nsmgr);
                    }

                   

                    formLoading.SetMessage("Refreshing IDs...");
                    // Runs only after every net and subnet has been built.
                    pn.RefreshNextId();

                    // Runs after the whole tree is loaded, so visual edges created while reading
                    // pages are included in the walk.
                    MaintainVisualEdgeIDs(pn);

                    formLoading.Hide();

                    return true;
                }

                message = "Cannot open file stream.";
                return false;
            }
            catch (PetriNetException ex)
            {
                // The dialog is shown here and message stays empty, so OpenPetriNetFromEPNML does
                // not show a second box.
                InfoMessageHelper.ShowErrorExceptionMessage(ex);
                return false;
            }
            catch (Exception ex)
            {
                // Covers parse errors, missing required attributes or elements, and duplicate ids
                // thrown by Dictionary.Add. The text goes back to the caller for display.
                message = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Takes the tag's first child as the serialized object, so that child's element must be
        /// the root that XmlSerializer expects for T. A tag with no child makes FirstChild null and
        /// fails the load.
        /// </summary>
        private static T GetObjectFromXml<T>(XmlNode toolspecific, string tag) where T : class
        {
            string xml = toolspecific[tag].FirstChild.OuterXml;
            XmlSerializer xmlser = new XmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(xml))
            {
                return (T)xmlser.Deserialize(reader);
            }
        }

        /// <summary>
        /// Walks the net and, recursively, every subnet, calling GetNewID on each VisualEdge
        /// element found at any depth.
        /// </summary>
        private static void MaintainVisualEdgeIDs(PetriNet pn)
        {
            foreach (var el in pn.Elements)
            {
                if (el is VisualEdge)
                {
                    el.GetNewID();
                }
            }
            foreach (var sn in pn.Subnets)
            {
                MaintainVisualEdgeIDs(sn);
            }
        }

        private static void ShowLoadMessage(int item)
        {
        }

        /// <summary>
        /// Writes pnml/net with a type attribute chosen by whether the net has coloured nodes, then
        /// the name and the net-level data. After that it writes each plain element and then each
        /// subnet. Exceptions are handled here rather than by SavePetriNet. Net errors show their
        /// dialog, while others go to the feedback prompt with their message and no error box.
        /// </summary>
        public static bool SavePetriNetToEPNMLNew(string FileName, PetriNet pn)
        {
            // Called before the writer opens the file, so the previous contents are copied before
            // the XmlTextWriter overwrites them. An exception from the backup is not caught here
            // and reaches SavePetriNet's catch.
            MakeBackupOfLastVersion(FileName);
            XmlTextWriter writer = null;
            try
            {
                writer = new XmlTextWriter(FileName, Encoding.UTF8);
                writer.Formatting = Formatting.Indented;                
                writer.Indentation = 5;
                writer.WriteStartDocument();
                writer.WriteStartElement("pnml");
                writer.WriteStartElement("net");
                writer.WriteAttributeString("id", pn.Id);
                if (pn.GetNetType().HasColouredNode)
                    writer.WriteAttributeString("type", "http://www.pnml.org/version-2009/grammar/symmetricnet");
                else
                    writer.WriteAttributeString("type", "http://www.pnml.org/version-2009/grammar/ptnet");

                writer.WriteStartElement("name"); 

                writer.WriteElementString("text", pn.Name);
                writer.WriteEndElement();

                pn.WritePNML(writer);

                foreach (Element atElement in pn.Elements)
                {
                    // Coarse transitions and reference places are left out at this level. The
                    // reader rebuilds them from each page's coarsetransition toolspecific data and
                    // referencePlace children rather than reading them as nodes.
                    if (!(atElement is CoarseTransition) && !(atElement is ReferencePlace))
                    {
                        atElement.WritePNML(writer);
                    }
                }

                foreach (PetriNet atPetriNet in pn.Subnets)
                {
                    atPetriNet.WritePNML(writer);
                }


                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.Close();
            }
            catch (PetriNetException ex)
            {
                InfoMessageHelper.ShowErrorExceptionMessage(ex);
                return false;
            }
            catch (Exception e)
            {
                Feedback.FeedbackQuestion(e.Message);
                return false;
            }
            finally { if (writer != null) writer.Close(); }

            return true;
        }

        /// <summary>
        /// Copies, for example, "net.pn" to "net.pn.lastcopy". Nothing happens when the setting is
        /// off or the file does not yet exist. Any exception reaches the calling save and stops it.
        /// </summary>
        private static void MakeBackupOfLastVersion(string filename)
        {
            if (!Properties.Settings.Default.BackupOfLastCopyEnabled)
                return;
            string filenameBackup = filename + ".lastcopy";
            
            if (!File.Exists(filename))
                return;
            
            // File.Copy without overwrite throws when the target exists, so the older backup is
            // removed first.
            if (File.Exists(filenameBackup))
                File.Delete(filenameBackup);
            File.Copy(filename, filenameBackup);

        }

        #endregion
    }

}
