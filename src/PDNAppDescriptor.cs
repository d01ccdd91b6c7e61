/*
 * Exposes the main window to plugins through AppDescriptor. Commands and plugin menu items are
 * passed on to FormMain, and the current net comes from the active MDI child. Parameters are built
 * from the command-line arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PetriNetBase;

namespace PetriTool
{
    public class PDNAppDescriptor : AppDescriptor
    {
        FormMain formMain;

        public PDNAppDescriptor(FormMain formMain)
        {
            this.formMain = formMain;
        }

        public FormChild CurrentFormChild()
        {
            return formMain.ActiveMdiChild as FormChild;
        }

        public bool AddPluginMenuItem(string menutext, EventHandler method)
        {
            return formMain.AddPluginMenuItem(menutext, method);
        }

        public bool InvokeCommand(Commands command)
        {
            return formMain.InvokeCommand(command);
        }

        public bool InvokeCommand(Commands command, object param)
        {
            return formMain.InvokeCommand(command, param);
        }

        public PetriNet CurrentPetriNet
        {
            get
            {
                // This is null when no MDI child is active or the active child is not a FormChild;
                // the net is then null too.
                FormChild form = CurrentFormChild();
                if (form != null)
                    return form.CurrentRootPetriNet;
                return null;
            }
        }

        public IList<string> CommandLineArguments
        {
            get { return FormMain.CmdLineArguments; }
        }

        public IDictionary<string, string> Parameters
        {
            get
            {
                // The dictionary is built again on every get.
                Dictionary<string, string> pars = new Dictionary<string,string>();
                // Only arguments starting with "p:" count. Splitting into at most two parts keeps
                // any later '=' in the value, so "p:a=b=c" gives key "a" and value "b=c".
                foreach (string p in CommandLineArguments.Where(x => x.StartsWith("p:")))
                {
                    string[] pair = p.Split(new char[]{'='}, 2);
                    if (pair.Length != 2)
                    {
                        // An argument with no '=' is written to the console and skipped.
                        Console.WriteLine("Invalid parameter: {0}", p);
                        continue;
                    }
                    // Substring(2) strips "p:". A repeated name makes Dictionary.Add throw
                    // ArgumentException.
                    pars.Add(pair[0].Substring(2), pair[1]);
                }
                
                return pars;
            }
        }
    }
}
