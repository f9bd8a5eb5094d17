/*
 * Builds a named group of ParameterItem objects and hands out the list through GetParameters. The
 * usage-definition constructor takes a list that already exists. The feature-definition
 * constructor creates one item, with its own evaluator, for each feature parameter id. The other
 * two constructors set at most the name and leave the list null.
 */
using System;
using System.Collections.Generic;
using ParameterContexts;
using Events;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;

namespace SortableEntries
{
    class ParameterGroup
    {
        #region Fields
        private object evaluator;
        private string name;
        private List<ParameterItem> parameters;
        #endregion

        #region Properties
        public string Name
        {
            get { return name; }
            private set { name = value; }
        }

        public List<ParameterItem> GetParameters()
        {
            return parameters;
        }

        private void SetParameters(List<ParameterItem> o)
        {
            parameters = o;
        }
        #endregion

        #region Constructors

        public ParameterGroup(EcmSession o, string p, IEnumerable<int> t, int u)
        {
        }

        public ParameterGroup(EcmSession o, List<ParameterItem> p, IUsageDefinition t, int u)
        {
            name = t.Name;
            // Removes the suffix wherever it appears, so "Engine (Service Data)" becomes "Engine".
            // A null t.Name throws here.
            name = name.Replace(@" (Service Data)", "");

            evaluator = o;
            SetParameters(p);
        }

        public ParameterGroup(EcmSession o, IFeatureDefinition p, int t)
        {
            name = p.Name;

            evaluator = o;

            List<ParameterItem> parameters = new List<ParameterItem>();
            foreach (int featureParameterId in p.FeatureParameterIds)
            {
                EcmSession eval = o as EcmSession;
                // The factory gets the session's device id and protocol for each id. The as-cast
                // gives null if the factory returns another type.
                EcmSession eachFeatureEval = eval.Factory.GetEvaluator(eval.DeviceId, featureParameterId, eval.Protocol) as EcmSession;

                // Every item built here gets the same constant Id, while featureParameterId goes
                // into the item's parameter field.
                ParameterItem paramater = new ParameterItem(eachFeatureEval, featureParameterId, 65);
                parameters.Add(paramater);
            }
            SetParameters(parameters);
        }

        public ParameterGroup(EcmSession o, int p, string t, IEnumerable<int> u)
        {
            name = t;
        }
        #endregion
    }
}
