using System;
using System.Xml;
using System.Collections;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.Kernel.INSITEImageReader;
using System.Collections.Generic;
namespace Torlalor.INSITE.Kernel.INSITEImageReaderPreGTIS45
{
    /// <summary>
    /// Encapsulate an INSITE Image Array.
    /// </summary>
    internal class ImageArray : IImageArray
    {
        /// <summary>
        /// Parsed with TryParse, so a missing or non-numeric value leaves the id at 0 rather than
        /// throwing; a missing "id" attribute still throws.
        /// </summary>
        private int _id;
        private XmlNode _dimensionElementNode;
        private Dictionary<int, KeyValuePair<int, Dictionary<int, Dictionary<int, IImageParameter>>>> _imageParameters;
        private bool _isLegacy;
        protected int _detectType;
        private int _dimension;
        private int _sourceAddress;
        private bool _is76Image;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageArray"/> class.
        /// </summary>
        /// <param name="arrayNode">The array node.</param>
        /// <param name="isLegacy">if set to <c>true</c> [is legacy].</param>
        /// <param name="detectType">Type of the detect.</param>
        public ImageArray(XmlNode arrayNode, Boolean isLegacy, int detectType, Boolean is76Image)
        {
            // The "id" attribute must exist or this line throws a NullReferenceException.
            int.TryParse(arrayNode.Attributes["id"].Value, out _id);
            // set the dimension value for the array
            XmlAttribute arrayDimension = arrayNode.Attributes["dimension"];
            if (arrayDimension != null)
            {
                // Stays 0 when the attribute is absent or not a number; loadArray reads 0 as
                // "index ChildNodes with dim - 1" and any other value as "index with dim".
                Int32.TryParse(arrayDimension.Value, out _dimension);
            }

            // The array's device address comes from the parent node, so the array node must sit
            // under a node carrying "sourceaddress"; it is the key for every cache entry below.
            int.TryParse(arrayNode.ParentNode.Attributes["sourceaddress"].Value, out _sourceAddress);

            _isLegacy = isLegacy;
            _detectType = detectType;
            _is76Image = is76Image;
            // Both 76 images and legacy images step one level below the dimension node; other
            // images keep the dimension node itself and step into its children per dimension
            // later.
            _dimensionElementNode = _is76Image ? GetDimensionElementNode(arrayNode.FirstChild).FirstChild :
                ((_isLegacy) ? GetDimensionElementNode(arrayNode.FirstChild).FirstChild :
                GetDimensionElementNode(arrayNode.FirstChild));

            // Cache keyed by source address, holding the loaded dim and a row -> column ->
            // parameter map; it starts empty and is filled lazily by the indexer.
            _imageParameters = new Dictionary<int, KeyValuePair<int, Dictionary<int, Dictionary<int, IImageParameter>>>>();
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public int Id
        {
            get
            {
                return _id;
            }
        }


        /// <summary>
        /// Walks forward through the siblings of the first child until it finds a dimension node or
        /// a dimension group node; returns null when neither exists, and callers that take
        /// FirstChild of the result then throw.
        /// </summary>
        private XmlNode GetDimensionElementNode(XmlNode arrayNode)
        {
            if (arrayNode == null)
            {
                return null;
            }
            else if ((string.Compare(arrayNode.Name, Constants.DIMENSION, StringComparison.OrdinalIgnoreCase) == 0) ||
                (string.Compare(arrayNode.Name, Constants.DIMENSION_ELEMENT_NODE_GROUP_ATTRIBUTE, StringComparison.OrdinalIgnoreCase) == 0))
            {
                return arrayNode;
            }
            else
            {
                return GetDimensionElementNode(arrayNode.NextSibling);
            }
        }

        /// <summary>
        /// Gets the dimensions.
        /// </summary>
        /// <value>
        /// The dimensions.
        /// </value>
        public int Dimension
        {
            get
            {
                return _dimension;
            }
        }

        /// <summary>
        /// Gets the element count.
        /// </summary>
        /// <param name="dimension">The dimension.</param>
        /// <returns></returns>
        public int GetElementCount(int dimension, int IndexNum)
        {
            // Stays 0 when the node, its count attribute or a parseable value is missing, so
            // callers see an empty dimension rather than an exception.
            int count = 0;
            XmlNode node = null;
            // A zero IndexNum on a non-76 image means "use the dimension argument", which is
            // 1-based; otherwise IndexNum picks the child, 0-based for legacy images and 1-based
            // for the rest.
            if (!_is76Image && IndexNum == 0)
            {
                // The 76 branch here is never taken because the enclosing condition excludes 76
                // images.
                node = _is76Image ? _dimensionElementNode :
                                            ((_isLegacy) ?
                                            _dimensionElementNode.ChildNodes[dimension - 1] :
                                            _dimensionElementNode.ChildNodes[dimension - 1].ChildNodes[0]);
            }
            else
            {
                node = _is76Image ? _dimensionElementNode :
                                            ((_isLegacy) ?
                                            _dimensionElementNode.ChildNodes[IndexNum] :
                                            _dimensionElementNode.ChildNodes[IndexNum - 1].ChildNodes[0]);
            }
            if (null != node)
            {
                XmlAttribute countAttribute = node.Attributes[Constants.COUNT];
                if (null != countAttribute && String.Empty != countAttribute.Value)
                {
                    if (!int.TryParse(countAttribute.Value, out count))
                    {
                        // A count that does not parse is reported and the method returns 0.
                        GeneralMethods.TrackCustomEvent("ImageArray.GetElementCount",
                        new Tuple<string, string>("DimensionAttr", dimension.ToString()),
                        new Tuple<string, string>("ArrayNode", node.ToString()));
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Returns the list of the parameters for the specific Index at given Row and Column
        /// </summary>
        /// <param name="dim">The index of the dimension element</param>
        /// <param name="row">The row in the array for which to return the parameters</param>
        /// <param name="column">The column in the array for which to return the parameters
        /// or zero if not accessing a two dimensional array</param>
        /// <returns>List of Image Parameters if they exist, empty list otherwise</returns>
        public IList<IImageParameter> this[int dim, int row, int column = 0]
        {
            get
            {
                IList<IImageParameter> parameters = new List<IImageParameter>();
                // A dim of -1 means the caller has no index; it is reported and an empty list is
                // returned, and any other negative dim returns an empty list silently.
                if (-1 == dim)
                {
                    // No information for the dimension attribute
                    Tuple<string, string>[] attribs = { new Tuple<string, string>("ImageArray Index", "- Invalid Index or No"), new Tuple<string, string>("No Parameters", "in range.") };
                    GeneralMethods.TrackCustomEvent("ImageArray[]", attribs );
                }
                else if (0 <= dim)
                {
                    // The cache is loaded per source address and reloaded when the requested dim
                    // differs or the requested row and column are not yet cached.
                    if (!_imageParameters.ContainsKey(_sourceAddress) || _imageParameters[_sourceAddress].Key != dim || !_imageParameters[_sourceAddress].Value.ContainsKey(row) || !_imageParameters[_sourceAddress].Value[row].ContainsKey(column))
                    {
                        if (_imageParameters.ContainsKey(_sourceAddress) && _imageParameters[_sourceAddress].Key != dim)
                        {
                            _imageParameters.Remove(_sourceAddress);
                        }
                        loadArray(dim, row, column);
                    }

                    // When no cached entry holds this row and column, FirstOrDefault yields a
                    // default pair whose Value is null, which sends the call to the invalid-index
                    // branch.
                    var itemKVPair = _imageParameters.FirstOrDefault(ipParams => ipParams.Key == _sourceAddress && ipParams.Value.Value.ContainsKey(row) && ipParams.Value.Value[row].ContainsKey(column));
                    KeyValuePair<int, Dictionary<int, Dictionary<int, IImageParameter>>> imageParameters = itemKVPair.Value;

                    // The cached dim must equal the requested dim; a dim that loads no value is
                    // answered as invalid.
                    if (imageParameters.Value != null && imageParameters.Key == dim)
                    {
                        if (imageParameters.Value.ContainsKey(row))
                        {
                            // Array [X][]
                            if (imageParameters.Value[row].ContainsKey(column))
                            {
                                // Array [X][Y]
                                parameters.Add(imageParameters.Value[row][column]);
                            }
                        }
                    }
                    else
                    {
                        Tuple<string, string>[] attribs = { new Tuple<string, string>("ImageArray Index", "- Invalid Index.") };
                        GeneralMethods.TrackCustomEvent("ImageArray[]", attribs);
                    }
                }
                return parameters;
            }
        }

        /// <summary>
        /// Re-loads the array based on the dimension and row that is being accessed.
        /// </summary>
        /// <param name="dim">Dimension being accessed</param>
        /// <param name="row">Target row within the array</param>
        private void loadArray(int dim, int row = 0, int column = 0)
        {
            // Each matching value node builds a fresh parameter; -1, -1 and false are passed the
            // same way on every path.
            CPP_ImageParameter imageParameter = null;
            int detectType = 0;

            // Start processing the dimension elements.
            var values = _is76Image ? _dimensionElementNode : _isLegacy
                ? _dimensionElementNode.ChildNodes[dim - 1] : (_dimension == 0) ? _dimensionElementNode.ChildNodes[dim- 1].ChildNodes[0] : _dimensionElementNode.ChildNodes[dim].ChildNodes[0];
            // Legacy images compare _id with itself, so that check always passes; other images
            // only load when the array id is 1.
            int TargetIndex = _isLegacy ? _id : 1;

            // Go through the dimension elements for the array, targeting the given dim index and possibly row index, too
            foreach (XmlNode valueNode in values.ChildNodes)
            {
                if (_isLegacy)
                {
                    // Every value node must carry "dim", "row" and "column" as the branches
                    // require, or Convert and the indexers throw.
                    if (_is76Image && (Convert.ToInt32(valueNode.Attributes["dim"].Value) == dim))
                    {
                        // Target dim index found (dim was passed in as 1-based, would need XmlNode.Attribute['index].Value - 1 for comparison, but is already 1-offset)
                        string devicesAddress = valueNode.ParentNode.Attributes["sourceaddress"].Value;
                        // DetectType is read from the grandparent of each value, so a missing
                        // attribute there throws.
                        detectType = Convert.ToInt32(valueNode.ParentNode.ParentNode.Attributes["DetectType"].Value);

                        // Only values under the array's own source address are cached; all are
                        // stored in cell [0][0], so the last match wins.
                        if (Int32.Parse(devicesAddress) == _sourceAddress && (int)TargetIndex == _id)
                        {
                            // Populate _imageParameters
                            imageParameter = new CPP_ImageParameter(valueNode.InnerText, -1, -1, false, detectType);
                            foreach (XmlAttribute attribute in valueNode.Attributes)
                            {
                                imageParameter.SetAttrValue(attribute.Name, attribute.Value);
                            }
                            // Creates the per-address entry on first use; its dim is fixed by the
                            // first match and is not updated afterwards.
                            if (_imageParameters.Keys.Count(i => i == _sourceAddress) == 0)
                            {
                                _imageParameters[_sourceAddress] = new KeyValuePair<int, Dictionary<int, Dictionary<int, IImageParameter>>>(dim, new Dictionary<int, Dictionary<int, IImageParameter>>());
                            }
                            if (_imageParameters[_sourceAddress].Value.Count(i => i.Key == 0) == 0)
                            {
                                _imageParameters[_sourceAddress].Value[0] = new Dictionary<int, IImageParameter>();
                            }
                            // Save to dictionary Array[Row{1}][Column{1}]
                            _imageParameters[_sourceAddress].Value[0][0] = imageParameter;
                        }
                    }
                    else if (row == 0 && Convert.ToInt32(valueNode.Attributes["dim"].Value) == dim)
                    {
                        // Target dim index found and row is 0 (non-zero row not applicable for single-dim arrays)
                        detectType = Convert.ToInt32(valueNode.ParentNode.ParentNode.Attributes["DetectType"].Value);
                        imageParameter = new CPP_ImageParameter(valueNode.InnerText, -1, -1, false, detectType);
                        foreach (XmlAttribute attribute in valueNode.Attributes)
                        {
                            imageParameter.SetAttrValue(attribute.Name, attribute.Value);
                        }
                        if (_imageParameters.Count(i => i.Key == _sourceAddress) == 0)
                        {
                            _imageParameters[_sourceAddress] = new KeyValuePair<int, Dictionary<int, Dictionary<int, IImageParameter>>>(dim, new Dictionary<int, Dictionary<int, IImageParameter>>());
                        }
                        if (_imageParameters[_sourceAddress].Value.Count(i => i.Key == 0) == 0)
                        {
                            _imageParameters[_sourceAddress].Value[0] = new Dictionary<int, IImageParameter>();
                        }

                        // Save to dictionary Array[Row{1}][Column{1}]
                        _imageParameters[_sourceAddress].Value[0][0] = imageParameter;
                    }
                    else if (Convert.ToInt32(valueNode.Attributes["dim"].Value) == dim && Convert.ToInt32(valueNode.Attributes["row"].Value) == row && Convert.ToInt32(valueNode.Attributes["column"].Value) == column)
                    {
                        // 2-dim array, but require dim, row and column index match
                        detectType = Convert.ToInt32(valueNode.ParentNode.ParentNode.Attributes["DetectType"].Value);
                        imageParameter = new CPP_ImageParameter(valueNode.InnerText, -1, -1, false, detectType);
                        foreach (XmlAttribute attribute in valueNode.Attributes)
                        {
                            imageParameter.SetAttrValue(attribute.Name, attribute.Value);
                        }
                        // Save to dictionary Array[Row{X}][Column{Y}]

                        if (_imageParameters.Count(i => i.Key == _sourceAddress) == 0)
                        {
                            _imageParameters[_sourceAddress] = new KeyValuePair<int, Dictionary<int, Dictionary<int, IImageParameter>>>(dim, new Dictionary<int, Dictionary<int, IImageParameter>>());
                        }
                        if (_imageParameters[_sourceAddress].Value.Count(i => i.Key == row) == 0)
                        {
                            _imageParameters[_sourceAddress].Value[row] = new Dictionary<int, IImageParameter>();
                        }
                        _imageParameters[_sourceAddress].Value[row][column] = imageParameter;
                    }
                }
                else if (!_isLegacy)
                {
                    // Non-legacy values take their address from the destination attribute two
                    // levels up and DetectType from three levels up.
                    if (Convert.ToInt32(valueNode.Attributes["dim"].Value) == dim)
                    {
                        // Target dim index found
                        string devicesAddress = valueNode.ParentNode.ParentNode.Attributes[Constants.DESTINATION_ADDRESS].Value;
                        detectType = Convert.ToInt32(valueNode.ParentNode.ParentNode.ParentNode.Attributes["DetectType"].Value);

                        // Stores only into [0][0], so for these images an indexer call with a
                        // non-zero row or column finds nothing.
                        if (Int32.Parse(devicesAddress) == _sourceAddress && _id == TargetIndex)
                        {
                            // Populate _imageParameters
                            imageParameter = new CPP_ImageParameter(valueNode.InnerText, -1, -1, false, detectType);
                            foreach (XmlAttribute attribute in valueNode.Attributes)
                            {
                                imageParameter.SetAttrValue(attribute.Name, attribute.Value);
                            }
                            if (_imageParameters.Count(i => i.Key == _sourceAddress) == 0)
                            {
                                _imageParameters[_sourceAddress] = new KeyValuePair<int, Dictionary<int, Dictionary<int, IImageParameter>>>(dim, new Dictionary<int, Dictionary<int, IImageParameter>>());
                            }
                            if (_imageParameters[_sourceAddress].Value.Count(i => i.Key == 0) == 0)
                            {
                                _imageParameters[_sourceAddress].Value[0] = new Dictionary<int, IImageParameter>();
                            }
                            // Save to dictionary Array[Row{1}][Column{1}]
                            _imageParameters[_sourceAddress].Value[0][0] = imageParameter;
                        }
                    }
                }
            }
        }
    }
}
