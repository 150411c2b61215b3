/*
 * Describes how to read a delimited text file into a DataTable, and saves that description as
 * DataContract XML. A format holds header and footer line counts, a delimiter, a code page and a
 * dictionary from 1-based source column numbers to target data points. Save and Load convert it to
 * and from bytes. The ParseFile overloads read lines from bytes or a path using the chosen
 * encoding and pass them to one private parser, which builds typed columns and records bad cells
 * as row and column errors instead of throwing. GuessFormat infers the settings from a sample
 * file, and ParseAllColumnsWithoutMapping temporarily swaps in a string mapping for every column,
 * then restores both the instance and the static name table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

using Valreren.Utilities;

namespace Valreren.Domain.LoadData.GenericCsvReader
{
    [Serializable]
    [DataContract]
    public class CsvReaderFormat
    {
        #region Constants
            public const string ContainerID_string = "* Container ID *";
            public const string ContainerID_type = "string";
            public const string DefaultReaderFormatFile_ShortName = "CsvReaderFormat.xml";
        #endregion

        #region Static Fields

            /// <summary>
            /// Shared serializer for Save and Load. DataContractSerializer creates instances
            /// without running the constructor, so its defaults do not apply to loaded formats. A
            /// member missing from the XML keeps its type default; for example EncodingCodePage
            /// becomes 0, which ParseFile treats as auto-detect.
            /// </summary>
            private static readonly DataContractSerializer dcSerializer = new DataContractSerializer(typeof(CsvReaderFormat));
            /// <summary>
            /// Characters stripped from both ends of every cell before search/replace and parsing,
            /// so "abc" and 'abc' both become abc; quotes inside a value are kept.
            /// </summary>
            private static readonly char[] Quotes = new char[] { '\'', '"' };

        #endregion

        #region Constructors

            /// <summary>
            /// Defaults are no header or footer lines, a tab delimiter, code page 1252 and an empty
            /// mapping. The mapping must be filled before ParseFile, because its Keys.Max call
            /// throws on an empty dictionary.
            /// </summary>
            public CsvReaderFormat()
            {
                this.ColumnNumber2DataPointMapping = new ColumnNumber2DataPointDictionary();

                this.Name = "<None>";
                this.NumberOfHeaderLines = 0;
                this.NumberOfFooterLines = 0;
                this.Delimiter = "\t";
                this.EncodingCodePage = 1252;
            }

        #endregion

        #region Public Methods

            /// <summary>
            /// Flushes before ToArray so all buffered XML reaches the stream. The copy is taken
            /// before the writer closes, since CloseOutput makes closing the writer dispose the
            /// stream.
            /// </summary>
            public byte[] Save()
            {
                using (MemoryStream mem = new MemoryStream())
                {
                    XmlWriterSettings settings = new XmlWriterSettings()
                    {
                        CloseOutput = true,
                        Indent = true
                    };

                    using (XmlWriter writer = XmlWriter.Create(mem, settings))
                    {
                        dcSerializer.WriteObject(writer, this);
                        writer.Flush();
                        return mem.ToArray();
                    }
                }
            }

            /// <summary>
            /// The as cast returns null if the XML holds a different root type. During ReadObject
            /// the mapping is rebuilt through the ColumnNumber2DataPointList setter.
            /// </summary>
            public static CsvReaderFormat Load(byte[] bytes)
            {
                using (MemoryStream mem = new MemoryStream(bytes))
                {
                    return dcSerializer.ReadObject(mem) as CsvReaderFormat;
                }
            }

        #endregion

        #region Public Properties

            [DataMember]
            public string Name { get; set; }

            [DataMember]
            public string TestFile { get; set; }

            [DataMember]
            public int NumberOfHeaderLines { get; set; }

            [DataMember]
            public int NumberOfFooterLines { get; set; }

            [DataMember]
            public string Delimiter { get; set; }

            /// <summary>
            /// The encoding to use when reading from file in the method ParseFile
            /// Default is ANSI 'Western European (Windows)' (code page 1252)
            /// </summary>
            [DataMember]
            public int EncodingCodePage { get; set; }

            /// <summary>
            /// Kept out of the XML directly; the private ColumnNumber2DataPointList property stands
            /// in for it.
            /// </summary>
            [IgnoreDataMember]
            public ColumnNumber2DataPointDictionary ColumnNumber2DataPointMapping { get; set; }
            [DataMember]
            private ICollection<ColumnNumber2DataPoint> ColumnNumber2DataPointList
            {
                // Copies each dictionary key into the item's SourceColumnNumber so the column
                // number survives serialization; this changes the stored items themselves.
                get
                {
                    ICollection<ColumnNumber2DataPoint> result = new List<ColumnNumber2DataPoint>();
                    foreach (KeyValuePair<UInt16, ColumnNumber2DataPoint> item in this.ColumnNumber2DataPointMapping)
                    {
                        item.Value.SourceColumnNumber = item.Key;
                        result.Add(item.Value);
                    }
                    return result;
                }
                // Rebuilds the dictionary keyed by SourceColumnNumber; if two items share a
                // number, the later one replaces the earlier.
                set
                {
                    this.ColumnNumber2DataPointMapping = new ColumnNumber2DataPointDictionary();
                    foreach (ColumnNumber2DataPoint item in value)
                    {
                        this.ColumnNumber2DataPointMapping[item.SourceColumnNumber] = item;
                    }
                }
            }

        #endregion

        #region Public ParseFile Methods

            public System.Data.DataTable ParseFile(byte[] allBytes)
            {
                using (MemoryStream mem = new MemoryStream(allBytes))
                {
                    // Code page 0 lets StreamReader detect the encoding from a byte order mark,
                    // falling back to UTF-8.
                    if (0 == this.EncodingCodePage)
                    {
                        using (StreamReader sr = new StreamReader(mem, true))
                        {//Read from stream auto-detecting encoding
                            return this.StreamReaderParsing(sr);
                        }
                    }
                    else
                    {
                        using (StreamReader sr = new StreamReader(mem, Encoding.GetEncoding(this.EncodingCodePage)))
                        {
                            return this.StreamReaderParsing(sr);
                        }
                    }
                }
            }

            private System.Data.DataTable StreamReaderParsing(StreamReader sr)
            {
                List<string> fileLines = new List<string>();
                // ReadLine splits on CR, LF or CRLF and returns null at the end of the stream.
                for (string line = sr.ReadLine(); null != line; line = sr.ReadLine())
                {
                    fileLines.Add(line);
                }

                return this.ParseFile(fileLines);
            }

            public System.Data.DataTable ParseFile(string fileName)
            {
                // With code page 0, File.ReadAllLines does its own detection (byte order mark,
                // else UTF-8); otherwise the configured code page is forced.
                if (0 == this.EncodingCodePage)
                {
                    return this.ParseFile(File.ReadAllLines(fileName));
                }
                else
                    return this.ParseFile(File.ReadAllLines(fileName, Encoding.GetEncoding(this.EncodingCodePage)));
            }

            private System.Data.DataTable ParseFile(IList<string> fileLines)
            {
                int columnCount = this.ColumnNumber2DataPointMapping.Count;
                // Highest 1-based source column number; a line needs at least this many tokens to
                // supply every mapped column.
                int maxMappingIndex = this.ColumnNumber2DataPointMapping.Keys.Max();
                System.Data.DataTable parsedData = new System.Data.DataTable("DataPointValues");
                parsedData.BeginLoadData();
                // Columns follow the dictionary's enumeration order, and the per-line loop below
                // walks the same dictionary, so columnIndex matches these columns. Type.GetType
                // needs a full name such as System.Double.
                foreach (KeyValuePair<UInt16, ColumnNumber2DataPoint> kv in ColumnNumber2DataPointMapping)
                {////Create DataTable columns from required mappings
                    ColumnNumber2DataPoint cn2dp = kv.Value;
                    parsedData.Columns.Add(cn2dp.ContainerDataPointName, System.Type.GetType(cn2dp.TypeFullName));
                }

                //Convert from csv
                string[] lineTokenSeparator = new string[] { this.Delimiter };
                // Skips header lines at the start and footer lines at the end. With 25 lines, 2
                // header and 1 footer, positions 2 through 23 are parsed, giving 22 rows.
                for (int linePosition = this.NumberOfHeaderLines; linePosition < fileLines.Count - this.NumberOfFooterLines; linePosition++)//Line
                {
                    // Every data line yields a row, even a faulty one. Problems are attached as
                    // RowError or column errors, so callers find them through HasErrors.
                    System.Data.DataRow newRowFromCsvLine = parsedData.NewRow();
                    try
                    {
                        // StringSplitOptions.None keeps empty tokens, so a,,c gives three tokens
                        // and positions stay aligned with source column numbers.
                        string[] csvLineTokens = fileLines[linePosition].Split(lineTokenSeparator, StringSplitOptions.None);
                        // Example: mappings for columns 2 and 7 give maxMappingIndex 7 and
                        // columnCount 2. A five-token line fails this check but passes the next
                        // one, and only column 7 later gets a column error.
                        if (csvLineTokens.Length < maxMappingIndex)
                        {//Column token missing !
                            newRowFromCsvLine.RowError += "Not enough line tokens to support maximum mapping index: " + maxMappingIndex + Environment.NewLine;
                        }
                        // A line with fewer tokens than mapped columns is flagged; extra unmapped
                        // columns are allowed.
                        if (csvLineTokens.Length < columnCount)
                        {//line token count differs from mapped columns !
                            newRowFromCsvLine.RowError += String.Format("Expected {0} line tokens - only {1} found", columnCount, csvLineTokens.Length) + Environment.NewLine;
                        }

                        int columnIndex = -1;
                        foreach (KeyValuePair<UInt16, ColumnNumber2DataPoint> kv in ColumnNumber2DataPointMapping)
                        {//Column
                            UInt16 sourceColumnNumber = kv.Key;
                            ColumnNumber2DataPoint cn2dp = kv.Value;

                            columnIndex++;
                            try
                            {
                                // Source columns are 1-based, so column 5 needs five tokens and
                                // reads csvLineTokens[4]. A missing token leaves that cell at its
                                // default and the loop moves on.
                                if (sourceColumnNumber > csvLineTokens.Length)
                                {//Column token missing !
                                    newRowFromCsvLine.SetColumnError(columnIndex, "Missing line token for DataPointName: " + cn2dp.ContainerDataPointName);
                                    continue;
                                }

                                string cellValueString = csvLineTokens[sourceColumnNumber - 1].Trim(Quotes);
                                // Search/replace runs after quote trimming and before type
                                // parsing, so it acts on exactly the text the parser sees.
                                if (!string.IsNullOrEmpty(cn2dp.Search))
                                {//Do the replacement (if given)
                                    cellValueString = cellValueString.Replace(cn2dp.Search, cn2dp.Replace);
                                }

                                object cellValue = DBNull.Value;
                                // The cell is written only on success; after a failed parse the
                                // helper has already recorded the errors and the cell stays unset.
                                if (ValidCellValueOrSetError(cn2dp, cellValueString, newRowFromCsvLine, out cellValue))
                                {
                                    newRowFromCsvLine[columnIndex] = cellValue;
                                }
                            }
                            catch (Exception e)
                            {
                                // An exception from one cell is confined to that column, so the
                                // rest of the line still parses.
                                newRowFromCsvLine.SetColumnError(columnIndex, e.Message);
                            }
                        }//Column
                    }
                    catch (Exception e)
                    {
                        // Failures outside the per-column handling become a row error, and the row
                        // is still added.
                        newRowFromCsvLine.RowError += e.Message + Environment.NewLine;
                    }
                    parsedData.Rows.Add(newRowFromCsvLine);
                }//Line

                // Ends the load mode begun before the loop; constraint checks and index updates
                // suspended during the load are applied here.
                parsedData.EndLoadData();
                return parsedData;
            }

        #region Private method ParseFile

            /// <summary>
            /// Converts one trimmed cell string to the column's declared type. On failure it
            /// records the error on both the column and the row and returns false; result is
            /// meaningful only when true is returned.
            /// </summary>
            private static bool ValidCellValueOrSetError(ColumnNumber2DataPoint cn2dp, string cellValue, System.Data.DataRow row, out object result)
            {
                Double d;
                result = string.Empty;
                // An empty cell is always accepted, becoming an empty string for System.String
                // columns and DBNull for every other type, so blanks never produce errors.
                if (string.Empty.Equals(cellValue))
                {
                    if ("System.String".Equals(cn2dp.TypeFullName))
                        result = string.Empty;
                    else
                        result = DBNull.Value;

                    return true;
                }

                bool parseResult = false;
                // Only four type names are handled. Any other TypeFullName leaves parseResult
                // false, so every non-empty cell in such a column is reported as a parse error.
                switch (cn2dp.TypeFullName)
                {
                    case "System.Double":
                        // Doubles are parsed by TemperatureAndAirFlowHelper.TryParseDouble rather
                        // than Double.TryParse.
                        parseResult = TemperatureAndAirFlowHelper.TryParseDouble(cellValue, out d);
                        result = d;
                        break;
                    case "System.Boolean":
                        Boolean b;
                        // Boolean.TryParse accepts True or False in any letter case, with
                        // surrounding whitespace, but rejects 1/0 and yes/no.
                        parseResult = Boolean.TryParse(cellValue, out b);
                        result = b;
                        break;
                    case "System.String":
                        parseResult = true;
                        result = cellValue;
                        break;
                    case "System.Int32":
                        Int32 u;
                        // Int32.TryParse uses the current culture with integer style, so 3.0 or
                        // 1,000 fail.
                        parseResult = Int32.TryParse(cellValue, out u);
                        result = u;
                        break;
                }
                if (!parseResult)
                {//parse error
                    string msg = String.Format("Error parsing '{0}' as a '{1}'", cellValue, cn2dp.TypeFullName);
                    // The column error is set by name, which matches the column ParseFile added
                    // for this data point.
                    row.SetColumnError(cn2dp.ContainerDataPointName, msg);
                    row.RowError += msg + Environment.NewLine;
                    return false;
                }
                return true;
            }

        #endregion

            /// <summary>
            /// Infers encoding, delimiter, header and footer counts from a sample file. It returns
            /// a format without a column mapping and throws if the file breaks the limits checked
            /// below.
            /// </summary>
            public static CsvReaderFormat GuessFormat(string fileName)
            {
                CsvReaderFormat csvReaderFormat = null;
                int headerLinesCount = 0;
                int footerLinesCount = 0;
                string delimiter = "";
                int columnCount = 0;
                int encodingCodePage = 0;
                int dataLinesCount = 0;

                // StreamReader inspects the byte order mark only on the first read, so one
                // ReadLine is needed before CurrentEncoding reports the detected encoding. Without
                // a mark it reports Encoding.Default.
                using (StreamReader sr = new StreamReader(fileName, Encoding.Default, true))
                {
                    sr.ReadLine();
                    encodingCodePage = sr.CurrentEncoding.CodePage;
                }

                string[] allLines = File.ReadAllLines(fileName);
                // Files under 20 lines are rejected before any guessing.
                if (allLines.Length < 20) throw new Exception("There are too few lines in the file. Number of lines must be at least 20.");

                char[] possibleDelimiters = new char[] { '\t', '|', ',', ';', ':' };
                int[] characterCounts = new int[possibleDelimiters.Length];
                // Totals each candidate character over the whole file, headers and footers
                // included.
                foreach (string line in allLines)
                {
                    int delimiterPos = 0;
                    foreach (char delimiter_loop in possibleDelimiters)
                    {
                        characterCounts[delimiterPos++] += line.Count(z => z.Equals(delimiter_loop));
                    }
                }

                // Keyed by total count, so Last() is the most frequent candidate. On a tie, the
                // later candidate's count is decremented until a free key is found, so the earlier
                // one wins: tab 100 and comma 100 store tab at 100 and comma at 99, picking tab.
                SortedList<int, char> sortedList = new SortedList<int, char>();
                for (int j = 0; j < possibleDelimiters.Length; j++)
                {
                    if (0 < characterCounts[j])
                    {
                        while (sortedList.ContainsKey(characterCounts[j])) characterCounts[j]--;
                        sortedList.Add(characterCounts[j], possibleDelimiters[j]);
                    }
                }

                // If no candidate occurs at all, sortedList is empty and Last() throws
                // InvalidOperationException.
                if ('\0' < sortedList.Last().Value)
                {
                    delimiter = sortedList.Last().Value.ToString();
                }

                // Leading lines without the delimiter count as headers; the first line containing
                // it starts the data block and fixes columnCount.
                bool isScanningForHeaders = true;
                foreach (string line in allLines)
                {
                    if (isScanningForHeaders)
                    {
                        if (line.Contains(delimiter) == false)
                        {
                            headerLinesCount++;
                        }
                        else
                        {
                            isScanningForHeaders = false;
                        }
                    }

                    if (!isScanningForHeaders)
                    {
                        // The split is capped at 50 tokens, so a wider line reports 50 columns and
                        // is rejected by the 49-column limit below.
                        string[] lineTokens = line.Split(new string[] { delimiter }, 50, StringSplitOptions.None);
                        if (columnCount == 0) columnCount = lineTokens.Length;

                        if (columnCount == lineTokens.Length)
                        {
                            dataLinesCount++;
                        }
                        else
                        {
                            // The first line with a different token count ends the data block, and
                            // it and every later line count as footer. For example, 30 lines, 2
                            // headers and 25 matching lines give 3 footer lines; if no line
                            // differs, the footer stays 0.
                            footerLinesCount = allLines.Length - headerLinesCount - dataLinesCount;
                            break;
                        }
                    }
                }

                //Check: Are there enough lines to check to decide about header and footer?
                if (dataLinesCount < 10)
                    throw new Exception("Too fiew data lines in file (must be at least 10 lines)");
                // Besides the data-line minimum, headers and footers are capped at 5 each and
                // columns must number 3 to 49; each violation throws a plain Exception.
                if (headerLinesCount > 5)
                    throw new Exception("Too many header lines (must be 5 lines at most");
                if (footerLinesCount > 5)
                    throw new Exception("Too many footer lines (must be 5 lines at most");
                if (columnCount < 3)
                    throw new Exception("Too few data columns in file (must be at least 3 columns");
                if (columnCount > 49)
                    throw new Exception("Too many data columns in file (must be 49 columns at most");

                // Everything else keeps constructor defaults, including an empty column mapping
                // that must be filled before ParseFile is used.
                csvReaderFormat = new CsvReaderFormat()
                {
                    TestFile = fileName,
                    Name = "Guessed format for " + (new FileInfo(fileName)).Name,
                };
                csvReaderFormat.EncodingCodePage = encodingCodePage;
                csvReaderFormat.Delimiter = delimiter;
                csvReaderFormat.NumberOfHeaderLines = headerLinesCount;
                csvReaderFormat.NumberOfFooterLines = footerLinesCount;

                return csvReaderFormat;
            }
            /// <summary>
            /// Parses every column as a string column named by its 1-based number, including header
            /// and footer lines, then restores the saved settings and the static name table.
            /// </summary>
            public DataTable ParseAllColumnsWithoutMapping(string fileName)
            {
                //Store run time state: Mapping, header and footer
                ColumnNumber2DataPointDictionary mapping = this.ColumnNumber2DataPointMapping;
                this.ColumnNumber2DataPointMapping = new ColumnNumber2DataPointDictionary();
                int headerLines = this.NumberOfHeaderLines;
                // Header and footer counts are zeroed so every line of the file becomes a row.
                this.NumberOfHeaderLines = 0;
                int footerLines = this.NumberOfFooterLines;
                this.NumberOfFooterLines = 0;
                string delimiter = this.Delimiter;
                //Backup selectable containerDataPoints
                Dictionary<string, string> containerDataPointString2PersistentStringValue = new Dictionary<string, string>(ColumnNumber2DataPoint.SupportedContainerDataPointString2PersistentStringValue);
                // The static name table is shared by all instances; while this method runs it
                // holds only the column-number names added below.
                ColumnNumber2DataPoint.SupportedContainerDataPointString2PersistentStringValue.Clear();
                try
                {
                    string[] delimiters = new string[] { this.Delimiter };
                    // An empty delimiter is replaced by the one GuessFormat finds, which also
                    // brings GuessFormat's line and shape limits and exceptions.
                    if (string.IsNullOrEmpty(this.Delimiter))
                    {
                        delimiters = new string[] { GuessFormat(fileName).Delimiter };
                        this.Delimiter = delimiters[0];
                    }
                    string[] fileLines = File.ReadAllLines(fileName);
                    // The column count comes from the middle line, plus one for the loop bound.
                    // With 11 lines, Math.Round(5.5) gives 6 (ties round to even); if that line
                    // has 4 tokens, columns 1 through 4 are created. Longer lines lose their extra
                    // tokens, and shorter lines get column errors.
                    int numberOfColumns = fileLines[(int)Math.Round((double)fileLines.Length / 2)].Split(delimiters, StringSplitOptions.None).Length + 1;
                    for (UInt16 column = 1; column < numberOfColumns; column++)
                    {
                        // Each column number is added to the static name table before the data
                        // point is created with that name.
                        ColumnNumber2DataPoint.SupportedContainerDataPointString2PersistentStringValue.Add(column.ToString(), column.ToString());
                        this.ColumnNumber2DataPointMapping.Add(column, new ColumnNumber2DataPoint(column.ToString(), typeof(string))
                        {
                            Search = "",
                            Replace = "",
                        });
                    }
                    return this.ParseFile(fileName);
                }
                finally
                {//Restore state
                    // Runs whether parsing succeeds or throws, putting back the saved settings and
                    // refilling the static table from the backup copy.
                    this.ColumnNumber2DataPointMapping = mapping;
                    this.NumberOfHeaderLines = headerLines;
                    this.NumberOfFooterLines = footerLines;
                    this.Delimiter = delimiter;
                    ColumnNumber2DataPoint.SupportedContainerDataPointString2PersistentStringValue.Clear();
                    foreach (KeyValuePair<string, string> item in containerDataPointString2PersistentStringValue)
                        ColumnNumber2DataPoint.SupportedContainerDataPointString2PersistentStringValue.Add(item.Key, item.Value);
                }
            }
        #endregion
    }
}
