/*
 * Defines two event payloads. InitArgs bundles a RegKeyPath string, an IErrorDisplay and an
 * untyped kernel object, and ModelArgs wraps an IFeaturesModel. Both expose only getters over
 * fields set in their constructors, so their contents cannot be replaced after creation.
 */
using System;
using System.Runtime.CompilerServices;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.DEFPumpFilterLifeMonitor
{
    public class InitArgs : EventArgs
    {
        private string regKeyPath;

        private IErrorDisplay errorDisplay;

        /// <summary>
        /// This is typed as object, so consumers must cast it to the type they expect, and nothing
        /// here checks that type.
        /// </summary>
        private object kernel;

        public string RegKeyPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return regKeyPath;
            }
        }

        public IErrorDisplay ErrorDisplay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return errorDisplay;
            }
        }

        public object Kernel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return kernel;
            }
        }

        /// <summary>
        /// No argument is validated, so nulls are stored and later returned as is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InitArgs(string regKeyPath, IErrorDisplay errorDisplay, object kernel)
        {
            this.regKeyPath = regKeyPath;
            this.errorDisplay = errorDisplay;
            this.kernel = kernel;
        }
    }
    public class ModelArgs : EventArgs
    {
        private IFeaturesModel modelObject;

        public IFeaturesModel ModelObject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return modelObject;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ModelArgs(IFeaturesModel Modelobj)
        {
            // A null model is accepted and comes back unchanged from ModelObject.
            modelObject = Modelobj;
        }
    }
}
