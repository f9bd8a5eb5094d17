/*
 * Holds one dependency record as six Int32 values exposed through the IDependencyDefinition
 * interface. Each property reads and writes its backing field directly with no validation, and
 * each value is 0 until set, so callers fill the object by setting properties after construction.
 */
using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45
{
    public class DependencyDefinition : IDependencyDefinition
    {
        #region Class Level Variables
        private Int32 m_AccessType;
        private Int32 m_DependencyParameterID;
        private Int32 m_ID;
        /// <summary>
        /// IsBlocking is stored as an Int32, not a bool, so any integer passes through unchanged
        /// and the meaning of each value is left to the caller.
        /// </summary>
        private Int32 m_IsBlocking;
        private Int32 m_ParameterID;
        private Int32 m_RuleType;

        #endregion

        #region Properties
        public Int32 AccessType
        {
            get { return m_AccessType; }
            set { m_AccessType = value; }
        }
        public Int32 DependencyParameterID
        {
            get { return m_DependencyParameterID; }
            set { m_DependencyParameterID = value; }
        }
        public Int32 ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
        public Int32 IsBlocking
        {
            get { return m_IsBlocking; }
            set { m_IsBlocking = value; }
        }
        public Int32 ParameterID
        {
            get { return m_ParameterID; }
            set { m_ParameterID = value; }
        }
        public Int32 RuleType
        {
            get { return m_RuleType; }
            set { m_RuleType = value; }
        }
        #endregion
    }
}
