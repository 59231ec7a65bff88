/*
 * Reapplies localized values to an already built object through reflection. It first picks an
 * embedded .resources stream named after the object's type and the current culture, falling back
 * to the culture-neutral one. It then gathers the object's instance fields, finds a resource name
 * for each field's value and applies the matching "Name.Property" entries, including indexed
 * collection items. Finally it applies the "$this" entries to the object itself. Layout is
 * suspended around the work, and any exception is swallowed, so a failure leaves the object partly
 * updated with no report.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;
using System.Threading;
using System.Resources;
using System.Reflection;

namespace ldr
{
    public class ResourceLoader
    {
        /// <summary>
        /// d may be any object: only a Control gets its layout suspended, and only a Component gets
        /// fields gathered from its base types.
        /// </summary>
        public static void load_resources(System.Object d)
        {
            // Nothing thrown inside reaches the caller, so a call at the end of
            // InitializeComponent cannot break form construction.
            try	// this is so we continue no mater what
            {
                // Paired with the ResumeLayout in the finally block, so the early returns below
                // still resume layout.
                if (d is Control) ((Control)d).SuspendLayout();

                try	// this is so we make sure ResumeLayout is called no matter what.
                {
                    Type t = d.GetType();
                    System.Reflection.MethodInfo mi = null;
                    System.Globalization.CultureInfo thisculture = System.Threading.Thread.CurrentThread.CurrentCulture;
                    // Example: for NANDLite.SendRaport under culture ru-RU the name tried is
                    // "NANDLite.SendRaport.ru-RU.resources", then "NANDLite.SendRaport.resources".
                    // The culture comes from CurrentCulture.
                    string rn = t.FullName + "." + thisculture.Name + ".resources";		// new Name is with FullName
                    System.IO.Stream resStream = t.Assembly.GetManifestResourceStream(rn);
                    if (resStream == null) resStream = t.Assembly.GetManifestResourceStream(t.FullName + ".resources");	// see if there is a Name
                    if (resStream == null) return;	// no resources found
                    ResourceSet rs = new ResourceSet(resStream);

                    // go through all resources and put them into hash table
                    System.Collections.IDictionaryEnumerator id = rs.GetEnumerator();
                    // This table only serves as a key index for ContainsKey checks; the values
                    // actually applied come from rm below.
                    System.Collections.Hashtable resources = new Hashtable();
                    while (id.MoveNext()) resources.Add(id.Key, id.Value);
                    // With an empty set there is nothing to apply, and the finally block still
                    // resumes layout.
                    if (resources.Count == 0) return;

                    // get objects of current form
                    System.Reflection.FieldInfo[] fi;
                    // The first loop only counts fields so the array can be sized, and the second
                    // loop copies them. Both loops must stop at the same base type or the array
                    // ends up short or with unfilled entries. A non-Component object gets only the
                    // fields its own type declares.
                    if (d is Component)
                    {		// this will also catch Forms, as they are derived from Components
                        int cnt = 0;
                        Type xt = t;
                        while (xt != null)
                        {
                            FieldInfo[] fib = xt.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance);
                            cnt += fib.Length;
                            xt = xt.BaseType;
                            // The test runs after stepping to the base type, so Component's own
                            // fields are excluded. For a Form subclass this collects fields of the
                            // subclass, Form, ContainerControl, ScrollableControl and Control,
                            // including private framework fields.
                            if (xt == typeof(Component)) break;		// dont want to get the base components
                        }
                        fi = new System.Reflection.FieldInfo[cnt];	// now build the final list
                        xt = t;
                        cnt = 0;
                        while (xt != null)
                        {
                            FieldInfo[] fib = xt.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance);
                            for (int fc = 0; fc < fib.Length; fc++)
                            {
                                fi[cnt] = fib[fc];
                                cnt++;
                            }
                            xt = xt.BaseType;
                            if (xt == typeof(Component)) break;		// dont want to get the base components of UserControl
                        }


                    }
                    else fi = t.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance);


                    for (int fc = 0; fc < fi.Length; fc++)
                    {
                        System.Reflection.FieldInfo f = fi[fc];
                        // Value-type fields cannot hold a Control, and skipping them avoids boxing
                        // a copy.
                        if (!f.FieldType.IsClass) continue;
                        object o = f.GetValue(d);
                        if (o != null && o is Control)
                        {
                            Control c = (Control)o;
                            // Only controls that have children are suspended; the resume loop uses
                            // the same Controls.Count test so the calls stay paired.
                            if (c.Controls.Count > 0) c.SuspendLayout();  // This is to make it go faster!
                        }
                    }


                    // rm resolves values through its own ResourceManager lookup for type t. For
                    // this ApplyResources overload that lookup uses CurrentUICulture, separately
                    // from the stream chosen above.
                    System.ComponentModel.ComponentResourceManager rm = new System.ComponentModel.ComponentResourceManager(t);
                    for (int fc = 0; fc < fi.Length; fc++)
                    {
                        System.Reflection.FieldInfo f = fi[fc];
                        // Fields marked NonSerialized are left untouched.
                        if (f.IsNotSerialized) continue;
                        if (!f.FieldType.IsClass) continue;
                        System.Object o = f.GetValue(d);
                        if (o != null)
                        {
                            // First get Name
                            System.Reflection.PropertyInfo nameProp = o.GetType().GetProperty("Name", typeof(System.String));
                            String Name = null;
                            if (nameProp != null)
                            {
                                try
                                {
                                    // Some getters throw; Name then stays null and the fallbacks
                                    // below take over.
                                    Name = (String)nameProp.GetValue(o, null);	// there are some components that don't have Names
                                }
                                catch
                                {
                                }
                            }

                            // We couldn't get the Name the first way, try the other way
                            if (Name == null || Name == "\0")
                            {
                                // Searches t's declared properties for a parameterless getter
                                // whose return type is exactly o's type, and takes the first one
                                // that returns the same reference as o.
                                System.Reflection.PropertyInfo[] pia = t.GetProperties(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                                for (int i = 0; i < pia.Length; i++)
                                {
                                    mi = pia[i].GetGetMethod(true);
                                    if (mi != null && mi.ReturnType == o.GetType() && mi.GetParameters().Length == 0)
                                    {
                                        System.Object subo = mi.Invoke(d, null);
                                        // This is reference equality, because both operands are
                                        // typed object.
                                        if (subo == o)
                                        {
                                            Name = pia[i].Name;
                                            break;
                                        }
                                    }
                                }
                            }

                            // Still couldn't get it, use the variable name
                            if (Name == null || Name == "\0") Name = f.Name;

                            if (Name != null && Name != "\0")
                            {	// it has a Name, see if we have a resource for this
                                // Sets each property that has a "Name.Property" key. For example,
                                // "button2.Text" sets button2.Text.
                                rm.ApplyResources(o, Name);

                                // See if it is a collection object, these need special treatment
                                PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(o);
                                for (int pc = 0; pc < pdc.Count; pc++)
                                {
                                    PropertyDescriptor p = pdc[pc];
                                    // Content-serialized properties hold collections, such as list
                                    // items, whose entries are stored under separate indexed keys.
                                    if (p.SerializationVisibility == DesignerSerializationVisibility.Content)
                                    {
                                        object o1 = p.GetValue(o);
                                        if (o1 is System.Collections.IList)
                                        {
                                            int cnt = 0;
                                            while (cnt < ((System.Collections.IList)o1).Count)
                                            {
                                                String rName = Name + "." + p.Name;
                                                // For three items in comboBox1.Items the keys are
                                                // "comboBox1.Items", "comboBox1.Items1" and
                                                // "comboBox1.Items2", so index 0 has no suffix. A
                                                // missing key leaves that item unchanged, and the
                                                // list never grows.
                                                if (cnt > 0) rName += cnt.ToString();
                                                if (resources.ContainsKey(rName))
                                                {
                                                    System.Object o2 = rm.GetObject(rName);
                                                    // A rejected assignment skips only that item and the
                                                    // loop continues.
                                                    try
                                                    {
                                                        ((System.Collections.IList)o1)[cnt] = o2;
                                                    }
                                                    catch
                                                    {	// designer sometimes makes mistakes with Min and Max
                                                    }
                                                }

                                                cnt++;
                                            }
                                        }
                                    }
                                }				

                            }
                        }
                    }

                    // "$this" is the key prefix for the object itself, for example "$this.Text".
                    try { rm.ApplyResources(d, "$this"); }
                    catch { }		// it had no form! this is OK, continue

                    if (resources.ContainsKey("$this.AutoScaleDimensions"))
                    {
                        object o = rm.GetObject("$this.AutoScaleDimensions");
                        // The resource stores a Size, which is converted to the SizeF that
                        // AutoScaleDimensions takes.
                        if (o is System.Drawing.Size) ((System.Windows.Forms.ContainerControl)d).AutoScaleDimensions = new System.Drawing.SizeF(((System.Drawing.Size)o).Width, ((System.Drawing.Size)o).Height);
                    }

                    // resume all layouts
                    for (int fc = fi.Length - 1; fc >= 0; fc--)
                    {
                        // Walks the fields in reverse of the suspend order, resuming each parent
                        // that was suspended.
                        System.Reflection.FieldInfo f = fi[fc];
                        if (!f.FieldType.IsClass) continue;
                        object o = f.GetValue(d);
                        if (o != null && o is Control)
                        {
                            Control c = (Control)o;
                            if (c.Controls.Count > 0)
                            {
                                // Resuming without an immediate layout and then calling
                                // PerformLayout gives one explicit layout pass per container.
                                c.ResumeLayout(false);
                                c.PerformLayout();
                            }
                        }
                    }

                }
                finally
                {
                    // Resumes d without forcing a layout pass of its own.
                    if (d is Control) ((Control)d).ResumeLayout(false);
                }
            }
            catch
            {
                // ignore
            }
        }    // end of my load resources
    }
}
