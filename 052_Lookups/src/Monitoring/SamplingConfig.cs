/*
 * Stores one sampling setup: a rate, two lists of OperationEntry, an argument string and a
 * settable MaxMontoringIteration. All except the iteration count come in through the constructor
 * and cannot be reassigned from outside. The lists are stored by reference, not copied, so later
 * changes by the caller show up here.
 */
using Operations;
using System.Collections.Generic;
using Contracts;

namespace Monitoring
{
    internal class SamplingConfig
    {
        private List<OperationEntry> operations;
        private List<OperationEntry> extraOperations;

        public int SamplingRate { get; private set; }
        public string CheckArgumentValue { get; private set; }

        public List<OperationEntry> GetOperations()
        {
            return operations;
        }

        private void SetOperations(List<OperationEntry> value)
        {
            operations = value;
        }

        public List<OperationEntry> GetExtraOperations()
        {
            return extraOperations;
        }

        private void SetExtraOperations(List<OperationEntry> value)
        {
            extraOperations = value;
        }

        /// <summary>
        /// Nothing in this class assigns Parameters, so it reads as null.
        /// </summary>
        public List<ValidationRule> Parameters { get; private set; }
        public int MaxMontoringIteration { get; set; }
        public SamplingConfig(int sampleRate, List<OperationEntry> operationIds, List<OperationEntry> checkOperations, string checkArgumentValue)
        {
            SamplingRate = sampleRate;
            // Null lists are accepted and stored as given.
            SetOperations(operationIds);
            SetExtraOperations(checkOperations);
            CheckArgumentValue = checkArgumentValue;
        }
        public void ApplyFilters(int id, List<string> values) { }
    }

}
