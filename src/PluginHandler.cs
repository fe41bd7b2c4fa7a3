/*
 * Collects control types found by the kernel's assembly scan into a registry keyed by each
 * control's GUID. It publishes itself through ContextManager when constructed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using HelperLib;
using LiveForm;
using LumosLIB.Tools;
using org.dmxc.lumos.Kernel.AssemblyScan;

namespace SoftDesk {
  public class PluginHandler : IAssemblyListener {
    public PluginHandler() {
      ContextManager.PluginHandler = this;
    }

    #region IAssemblyListener Member

    private readonly Dictionary<string, Type> myRegisteredControls = new Dictionary<string, Type>();

    public ReadOnlyDictionary<string, Type> RegisteredControls {
      // Callers get a read-only wrapper rather than the mutable dictionary.
      get { return new ReadOnlyDictionary<string, Type>(myRegisteredControls); }
    }

    public event EventHandler PluginAdded;
    public event EventHandler PluginRemoved;

    protected virtual void OnPlugin_Added() {}
    protected virtual void OnPlugin_Removed(EventArgs e) {}

    public void scanNewType(Type t) {
      // Only concrete classes that implement either control interface qualify; anything else is
      // skipped silently.
      if (t.IsClass && !t.IsAbstract &&
          (ReflectionTools.implementsInterface(t, typeof(ISoftpultControl)) ||
           ReflectionTools.implementsInterface(t, typeof(ILiveFormControl)))) {
        // An instance is created only to read its GUID, so the type needs a public parameterless
        // constructor.
        ILiveFormControl control = (ILiveFormControl)Activator.CreateInstance(t);
        if (!myRegisteredControls.ContainsKey(control.GUID))
          myRegisteredControls.Add(control.GUID, control.GetType());
        else
          throw new Exception("Control with this GUID already registered");
      }
    }

    /// <summary>
    /// Removed types are not unregistered, so their GUIDs stay in the registry.
    /// </summary>
    public void typeRemoved(Type t) {}

    #endregion
  }
}
