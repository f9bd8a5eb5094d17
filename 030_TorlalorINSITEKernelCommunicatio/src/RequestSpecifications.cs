namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// What an array read request reads.
    /// </summary>
    internal class ArrayReadRequestSpecification
    {
        public ArrayReadRequestSpecification(int arrayId)
        {
            ArrayId = arrayId;
        }

        public int ArrayId { get; private set; }
    }

    /// <summary>
    /// What an array write request writes: the element at Index of Array takes Value.
    /// </summary>
    internal class ArrayWriteRequestSpecification
    {
        public ArrayWriteRequestSpecification(object array, object value, int index)
        {
            Array = array;
            Value = value;
            Index = index;
        }

        public object Array { get; private set; }

        public object Value { get; private set; }

        public int Index { get; private set; }
    }
}
