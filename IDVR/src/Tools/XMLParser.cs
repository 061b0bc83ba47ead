/*
 * Reads and writes two kinds of XML file: a configuration file whose seven sections become static
 * defaults on DataLoader, and a transfer function file that becomes or is built from a
 * Transferfunction. load_ConfigFile loads the whole document, checks the root name and walks the
 * nodes with an XmlNodeReader. Each known section element is handed to a read_ helper, which
 * consumes that section's children, range-checks each value and assigns it to DataLoader.
 * save_ConfigFile writes the same sections in the same order, taking values one after another from
 * a single flat array through a shared index. load_Transferfunction builds its result with
 * whatever DataLoader.DensityScope holds at call time, and the appSettings section of a
 * configuration load sets that value.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Xml;

using IDVR.Volume;
using IDVR.Volume.DataStructures;


namespace IDVR.Tools
{
	/// <summary>
	/// Works on one file path fixed at construction, so the same instance can load a file and later
	/// overwrite it with the matching save method.
	/// </summary>
	public class XMLParser
	{
		/// <summary>
		/// Full path passed to XmlDocument.Load and to the XmlTextWriter constructors; every load
		/// and save method opens this path.
		/// </summary>
		private string m_FilePath;
		/// <summary>
		/// Short name, used only to build error messages so that they name the file without its
		/// directories.
		/// </summary>
		private string m_FileName;

		/// <summary>
		/// Takes the path as given; nothing checks here that the file exists, so a bad path only
		/// surfaces when a load or save method opens it.
		/// </summary>
		public XMLParser(string n_FilePath)
		{
			this.m_FilePath = n_FilePath;
			// Only the backslash counts as a separator. For example, "data\\config.xml" gives
			// "config.xml", but "data/config.xml" has no backslash and is kept whole as the name.
			int t_Index = n_FilePath.LastIndexOf('\\');
			if(t_Index != -1) this.m_FileName = n_FilePath.Substring(t_Index + 1);
			else this.m_FileName = this.m_FilePath;
		}


		/// <summary>
		/// Fills the DataLoader defaults from the file; values are assigned while reading, so
		/// settings read before a failing value stay applied. Every exception raised inside the
		/// try, including the root-name check below, leaves this method as a plain Exception that
		/// carries the original as its inner exception.
		/// </summary>
		public void load_ConfigFile()
		{			
			XmlNodeReader t_XMLReader = null;
			XmlDocument t_XMLDoc = null;
			XmlException t_XmlExc = null;
			System.FormatException t_FormatExc = null;
			Exception t_Exc = null;
			XmlElement root = null;

			t_XMLDoc = new XmlDocument(); 
			// With no resolver, external DTDs and entities referenced by the file are not fetched
			// while loading.
			t_XMLDoc.XmlResolver = null;
 
			try 
			{
				// Loads the complete document into memory before any checking, so malformed XML
				// fails here with an XmlException before any DataLoader value is changed.
				t_XMLDoc.Load(this.m_FilePath);

				root = t_XMLDoc.DocumentElement;
				// The comparison is ordinal and therefore case-sensitive: a root named
				// "Configuration" is rejected.
				if(string.CompareOrdinal(root.Name, "configuration") != 0) 
				{
					throw new Exception("The file " + this.m_FileName + " is not a valid IDVR configuration file!");
				}

				// Walks the in-memory document node by node; the section helpers move this same
				// reader forward, so its position is shared state between this loop and them.
				t_XMLReader = new XmlNodeReader(t_XMLDoc);

				// When a helper returns, the reader sits on that section's closing tag, and this
				// Read steps past it; the section's children are therefore never seen again by the
				// dispatch below.
				while (t_XMLReader.Read()) 
				{
					// Only element starts are considered; text, comments and end tags fall through
					// and are read past.
					if (t_XMLReader.NodeType == XmlNodeType.Element) 
					{
						// Section names are matched ordinally. Any element not listed here,
						// including the root and unknown sections, is read past without effect,
						// and a section that appears twice is applied twice with the later values
						// winning.
						if(string.CompareOrdinal(t_XMLReader.Name, "appSettings") == 0)
						{
							this.read_DatafileSettings(t_XMLReader);
						}
						else if(string.CompareOrdinal(t_XMLReader.Name, "phongShadingSettings") == 0)
						{
							this.read_PhongShadingSettings(t_XMLReader);
						}
						else if(string.CompareOrdinal(t_XMLReader.Name, "optimationSettings") == 0)
						{
							this.read_OptimationSettings(t_XMLReader);
						}
						else if(string.CompareOrdinal(t_XMLReader.Name, "depthCueingSettings") == 0)
						{
							this.read_DepthCueingSettings(t_XMLReader);
						}
						else if(string.CompareOrdinal(t_XMLReader.Name, "mipSettings") == 0)
						{
							this.read_MIPSettings(t_XMLReader);
						}
						else if(string.CompareOrdinal(t_XMLReader.Name, "contourSettings") == 0)
						{
							this.read_ContourSettings(t_XMLReader);
						}
						else if(string.CompareOrdinal(t_XMLReader.Name, "toneSettings") == 0)
						{
							this.read_ToneSettings(t_XMLReader);
						}
					}
				} //end: while(t_XMLReader.Read())
			} //end: try
			catch(XmlException t_XmlException)
			{
				t_XmlExc = t_XmlException;

				// The message is kept and the XmlException is attached as the inner exception, so
				// callers can still tell a parse error apart by inspecting InnerException.
				throw new Exception(t_XmlExc.Message, t_XmlExc);
			}
			catch(System.FormatException t_FormatException)
			{
				t_FormatExc = t_FormatException;

				// FormatException reaches here from a read_ helper, which has already rewritten
				// its message to name the file and the offending key.
				throw new Exception(t_FormatExc.Message, t_FormatExc);
			}
			catch(Exception t_Exection)
			{
				t_Exc = t_Exection;

				// Also catches the Exception thrown by the root-name check above and wraps it once
				// more, so callers always receive an outer Exception.
				throw new Exception(t_Exc.Message, t_Exc);
			}
		}


		/// <summary>
		/// Parses the transfer function layout written by save_Transferfunction and returns a new
		/// Transferfunction. Only XmlException and FormatException are wrapped here; other
		/// failures, such as a missing file, a wrong root or a duplicate sample position, propagate
		/// with their own type.
		/// </summary>
		public Transferfunction load_Transferfunction()
		{
			XmlNodeReader t_XMLReader = null;
			XmlDocument t_XMLDoc = null;
			XmlException t_XmlExc = null;
			System.FormatException t_FormatExc = null;
			
			Transferfunction t_Transferfunction = null;
			// Both tables are keyed by the sample position as a float; opacity values are floats
			// and colour values are ARGB integers.
			Hashtable t_OpacitySamples = new Hashtable();
			Hashtable t_ColorSamples = new Hashtable();
			int t_OpacitySampleCount, t_ColorSampleCount;
			int i;
			// If the file has no interpolationFactor element, the factor stays 0.0.
			float t_InterpolationFactor = 0.0f;
			// If the file has no backColor element, this stays 0 and becomes Color.FromArgb(0),
			// which is black with zero alpha.
			int t_BackColor = 0;
			int t_FunctionLength = 0;
			XmlElement root = null;

			t_XMLDoc = new XmlDocument(); 
			t_XMLDoc.XmlResolver = null;
 
			try 
			{
				t_XMLDoc.Load(this.m_FilePath);
				
				root = t_XMLDoc.DocumentElement;
				if(string.CompareOrdinal(root.Name, "Transferfunction") != 0) 
				{
					throw new Exception("The file " + this.m_FileName + " is not a valid IDVR transfer function file!");
				}

				t_XMLReader = new XmlNodeReader(t_XMLDoc);

				while (t_XMLReader.Read()) 
				{
					if (t_XMLReader.NodeType == XmlNodeType.Element) 
					{
						// These checks are separate ifs rather than an else-if chain, but each one
						// tests the current node's name, so at most one of them matches a given
						// element.
						if(string.CompareOrdinal(t_XMLReader.Name, "Transferfunction") == 0)
						{
							t_FunctionLength = Convert.ToInt32(t_XMLReader.GetAttribute("functionLength"));
						}
						if(string.CompareOrdinal(t_XMLReader.Name, "opacitySamples") == 0)
						{
							// The length attribute decides how many following nodes are consumed
							// as samples; a missing attribute converts to 0 and the block is
							// skipped.
							t_OpacitySampleCount = Convert.ToInt32(t_XMLReader.GetAttribute("length"));
							
							if(t_OpacitySampleCount != 0)
							{
								// For example, length="3" reads the next three nodes as samples;
								// the reader is then left on the third sample and the outer loop
								// continues from there.
								for(i = 0; i < t_OpacitySampleCount; i++)
								{
									// Steps to the next node and takes it to be a sample element.
									// XmlDocument drops insignificant whitespace by default, so in
									// the indented files that save_Transferfunction writes, the
									// next node is the next sample.
									t_XMLReader.Read();

									// Attributes are taken by position, not by name: index 0 is
									// the position and index 1 is the value. This matches the
									// order in which save_Transferfunction writes them, and both
									// are parsed with the invariant culture, so a dot is the
									// decimal separator.
									float t_Opacity = Convert.ToSingle(t_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
									float t_Position = Convert.ToSingle(t_XMLReader.GetAttribute(0), NumberFormatInfo.InvariantInfo);

									// Hashtable.Add throws ArgumentException when a position
									// occurs twice, and that exception is not caught by this
									// method.
									t_OpacitySamples.Add(t_Position, t_Opacity);
								}
							}
						}
						if(string.CompareOrdinal(t_XMLReader.Name, "colorSamples") == 0)
						{
							t_ColorSampleCount = Convert.ToInt32(t_XMLReader.GetAttribute("length"));

							if(t_ColorSampleCount != 0)
							{
								for(i = 0; i < t_ColorSampleCount; i++)
								{
									t_XMLReader.Read();

									// The colour is read as one signed integer, which is the
									// packed ARGB value that save_Transferfunction writes with
									// ToArgb.
									int t_Color = Convert.ToInt32(t_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
									float t_Position = Convert.ToSingle(t_XMLReader.GetAttribute(0), NumberFormatInfo.InvariantInfo);

									t_ColorSamples.Add(t_Position, t_Color);
								}
							}
						}
						if (string.CompareOrdinal(t_XMLReader.Name, "interpolationFactor") == 0)
						{
							// Reads the first attribute, which save_Transferfunction writes as
							// "value".
							t_InterpolationFactor = Convert.ToSingle(t_XMLReader.GetAttribute(0), NumberFormatInfo.InvariantInfo);
						}
						if (string.CompareOrdinal(t_XMLReader.Name, "backColor") == 0)
						{
							// The value is a packed ARGB integer; it is turned into a Color only
							// after the loop.
							t_BackColor = Convert.ToInt32(t_XMLReader.GetAttribute(0), NumberFormatInfo.InvariantInfo);
						}
					}
				} //end: while(t_XMLReader.Read())
				
				// The density scope comes from the static DataLoader setting, so it reflects
				// whatever configuration was loaded, or its initial value if none was.
				t_Transferfunction = new Transferfunction(DataLoader.DensityScope);
				t_Transferfunction.InterpolationFactor = t_InterpolationFactor;
				// Color.FromArgb(int) unpacks the alpha, red, green and blue bytes from the
				// integer, reversing the ToArgb call used when saving.
				t_Transferfunction.BackColor = System.Drawing.Color.FromArgb(t_BackColor);
				// The hashtables are assigned by reference, so the returned object holds the same
				// table instances that were filled above.
				t_Transferfunction.OpacitySamples = t_OpacitySamples;
				t_Transferfunction.ColorSamples = t_ColorSamples;
			} //end: try
			catch(XmlException t_XmlException)
			{
				t_XmlExc = t_XmlException;

				// Wraps the parse error in a plain Exception and keeps the original as the inner
				// exception.
				throw new Exception(t_XmlExc.Message, t_XmlExc);
			}
			catch(System.FormatException t_FormatException)
			{
				t_FormatExc = t_FormatException;

				// Raised by the Convert calls when an attribute is not a number in the invariant
				// format; it is wrapped the same way as a parse error.
				throw new Exception(t_FormatExc.Message, t_FormatExc);
			}

			// Reaching this point means the object was fully built, because every failure above
			// has already left the method by throwing.
			return t_Transferfunction;
		}


		#region Read and write functions

		#region Read functions

		/// <summary>
		/// Expects the reader to be on the appSettings start element. Each child is an add element
		/// whose first attribute is the key and whose second is the value, matching what
		/// save_DatafileSettings writes.
		/// </summary>
		private void read_DatafileSettings(XmlNodeReader n_XMLReader)
		{
			// Moves from the section start tag to its first child, so that the loop below starts
			// on a setting rather than on the section itself.
			n_XMLReader.Read();
			try
			{
				// Stops at the first end tag it meets. When the add children are self-closing, as
				// save_DatafileSettings writes them, that end tag is the section's own closing
				// tag.
				while(n_XMLReader.NodeType != XmlNodeType.EndElement)
				{
					// XML comments inside the section have no attributes, so they are stepped over
					// instead of being matched.
					if(n_XMLReader.NodeType != XmlNodeType.Comment)
					{
						// Keys are matched by the position of the attribute, not by its name, and
						// are compared ordinally; an add element with an unknown key is ignored.
						if(string.CompareOrdinal(n_XMLReader.GetAttribute(0), "densityScope") == 0)
						{								
							// Parsed with the invariant culture as an unsigned 16-bit value. Text
							// that is not a number raises FormatException, while a number outside
							// 0 to 65535 raises OverflowException, which this method does not
							// catch and which load_ConfigFile wraps.
							DataLoader.DensityScope = Convert.ToUInt16(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
						}
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "dataFileDirectory") == 0)
						{
							// Directory values are stored exactly as written; nothing here checks
							// that the directory exists.
							DataLoader.Default_DataFileDirectory = n_XMLReader.GetAttribute(1);
						}
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "maskFileDirectory") == 0)
						{
							DataLoader.Default_MaskFileDirectory = n_XMLReader.GetAttribute(1);
						}
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "transFuncFileDirectory") == 0)
						{
							DataLoader.Default_TransFuncFileDirectory = n_XMLReader.GetAttribute(1);
						}
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "configFileDirectory") == 0)
						{
							DataLoader.Default_ConfigFileDirectory = n_XMLReader.GetAttribute(1);
						}
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "maxUsableMemory") == 0)
						{
							// Same unsigned 16-bit parse as densityScope, with no further range
							// check.
							DataLoader.MaxUsableMemory = Convert.ToUInt16(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
						}
					}
					// Advancing at the end of each pass is what moves the loop forward; comments
					// and unknown keys still pass through this step.
					n_XMLReader.Read();	
				}
			}
			catch(System.FormatException)
			{
				#region Error handling

				// The reader is still on the element that failed, so GetAttribute(0) names the
				// offending key; for example, a bad densityScope value produces a message
				// containing "densityScope".
				throw new System.FormatException("An error during reading " + this.m_FileName + " has occured.\n The format of the " + n_XMLReader.GetAttribute(0) + " value is not correct.");

				#endregion
			}
		}

		
		/// <summary>
		/// Same traversal as read_DatafileSettings, but every recognised value must also lie in a
		/// fixed range. An out-of-range value throws a bare FormatException that the catch below
		/// turns into the file-and-key message.
		/// </summary>
		private void read_PhongShadingSettings(XmlNodeReader n_XMLReader)
		{
			n_XMLReader.Read();
			try
			{				
				while(n_XMLReader.NodeType != System.Xml.XmlNodeType.EndElement)
				{
					if(n_XMLReader.NodeType != XmlNodeType.Comment)
					{
						if(string.CompareOrdinal(n_XMLReader.GetAttribute(0), "ambient") == 0)
						{
							float t_Ambient = Convert.ToSingle(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            // Both ends are inclusive: 0 and 1 are accepted, while 1.5, for
                            // example, throws and the message names "ambient".
                            if (t_Ambient >= 0 && t_Ambient <= 1)
                            {
                                DataLoader.Default_Ambient = t_Ambient;
                            }
                            else throw new System.FormatException();
						}
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "diffuse") == 0)
						{
							float t_Diffuse = Convert.ToSingle(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_Diffuse >= 0 && t_Diffuse <= 1)
                            {
                                DataLoader.Default_Diffuse = t_Diffuse;
                            }
                            else throw new System.FormatException();
						}
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "specular") == 0)
						{
							float t_Specular = Convert.ToSingle(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_Specular >= 0 && t_Specular <= 1)
                            {
                                DataLoader.Default_Specular = t_Specular;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "spExponent") == 0)
						{
							// Parsed as a 16-bit signed integer and then limited to 0 through 999.
							// A fractional value such as 2.5 fails to parse and raises
							// FormatException.
							short t_SpExponent = Convert.ToInt16(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_SpExponent >= 0 && t_SpExponent <= 999)
                            {
                                DataLoader.Default_SpExponent = t_SpExponent;
                            }
                            else throw new System.FormatException();
                        }
					}
					n_XMLReader.Read();	
				}
			}
			catch(System.FormatException)
			{
				#region Error handling

				// Key values assigned earlier in this section stay applied when a later key fails.
				throw new System.FormatException("An error during reading " + this.m_FileName + " has occured.\n The format of the " + n_XMLReader.GetAttribute(0) + " value is not correct.");

				#endregion
			}
		}

		
		/// <summary>
		/// Reads the sampling distance and the two thresholds from the optimationSettings element,
		/// range-checking each value before assigning it to DataLoader.
		/// </summary>
		private void read_OptimationSettings(XmlNodeReader n_XMLReader)
		{
			n_XMLReader.Read();
			try
			{
				while(n_XMLReader.NodeType != System.Xml.XmlNodeType.EndElement)
				{
					if(n_XMLReader.NodeType != XmlNodeType.Comment)
					{
						if(string.CompareOrdinal(n_XMLReader.GetAttribute(0), "samplingDistance") == 0)
						{
							float t_SamplingDistance = Convert.ToSingle(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            // Unlike the other fractional settings, the sampling distance accepts
                            // values up to 2.0 inclusive.
                            if (t_SamplingDistance >= 0.0f && t_SamplingDistance <= 2.0f)
                            {
                                DataLoader.Default_SamplingDistance = t_SamplingDistance;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "gradientThreshold") == 0)
						{
							float t_GradientThreshold = Convert.ToSingle(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_GradientThreshold >= 0.0f && t_GradientThreshold <= 1.0f)
                            {
                                DataLoader.Default_GradientThreshold = t_GradientThreshold;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "opacityThreshold") == 0)
						{
							float t_OpacityThreshold = Convert.ToSingle(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_OpacityThreshold >= 0.0f && t_OpacityThreshold <= 1.0f)
                            {
                                DataLoader.Default_OpacityThreshold = t_OpacityThreshold;
                            }
                            else throw new System.FormatException();
                        }
					}
					n_XMLReader.Read();	
				}
			}
			catch(System.FormatException)
			{
				#region Error handling

				// Builds the same kind of message as the other sections, naming the key of the
				// element the reader stopped on.
				throw new System.FormatException("An error during reading " + this.m_FileName + " has occured.\n The format of the " + n_XMLReader.GetAttribute(0) + " value is not correct.");
				
				#endregion
			}
		}

		
		/// <summary>
		/// Reads the two depth-cueing coefficients; K1 and K2 have different lower bounds.
		/// </summary>
		private void read_DepthCueingSettings(XmlNodeReader n_XMLReader)
		{
			n_XMLReader.Read();
			try
			{
				while(n_XMLReader.NodeType != System.Xml.XmlNodeType.EndElement)
				{
					if(n_XMLReader.NodeType != XmlNodeType.Comment)
					{
						if(string.CompareOrdinal(n_XMLReader.GetAttribute(0), "K1") == 0)
						{
							float t_K1 = Convert.ToSingle(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            // K1 must be at least 0.01, so a value of 0.0 is rejected, whereas K2
                            // below accepts 0.0.
                            if (t_K1 >= 0.01f && t_K1 <= 1.0f)
                            {
                                DataLoader.Default_K1DepthCueing = t_K1;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "K2") == 0)
						{
							float t_K2 = Convert.ToSingle(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_K2 >= 0.0f && t_K2 <= 1.0f)
                            {
                                DataLoader.Default_K2DepthCueing = t_K2;
                            }
                            else throw new System.FormatException();
                        }
					}
					n_XMLReader.Read();	
				}
			}
			catch(System.FormatException)
			{
				#region Error handling

				throw new System.FormatException("An error during reading " + this.m_FileName + " has occured.\n The format of the " + n_XMLReader.GetAttribute(0) + " value is not correct.");
				
				#endregion
			}
		}

		
		/// <summary>
		/// Reads the MIP threshold and the three colour channels. The channels are collected in a
		/// local array and turned into one Color only after the whole section has been read.
		/// </summary>
		private void read_MIPSettings(XmlNodeReader n_XMLReader)
		{
			int[] t_Color = null; 
			
			n_XMLReader.Read();
			try
			{
				// Starts every channel at 0, so a channel the file leaves out ends up as 0; for
				// example, red 255 with green missing and blue 0 gives opaque red.
				t_Color =  new int[3];
				t_Color.Initialize();

				while(n_XMLReader.NodeType != System.Xml.XmlNodeType.EndElement)
				{
					if(n_XMLReader.NodeType != XmlNodeType.Comment)
					{
						if(string.CompareOrdinal(n_XMLReader.GetAttribute(0), "mipThreshold") == 0)
						{
							int t_MipThreshold = Convert.ToInt32(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            // Accepted range is 0 through 4095 inclusive.
                            if (t_MipThreshold >= 0 && t_MipThreshold <= 4095)
                            {
                                DataLoader.Default_MipThreshold = t_MipThreshold;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "mipColorRed") == 0)
						{
							int t_MipColorRed = Convert.ToInt32(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            // Each channel must fit in one byte, 0 through 255, which is also what
                            // Color.FromArgb requires.
                            if (t_MipColorRed >= 0 && t_MipColorRed <= 255)
                            {
                                t_Color[0] = t_MipColorRed;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "mipColorGreen") == 0)
						{
							int t_MipColorGreen = Convert.ToInt32(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_MipColorGreen >= 0 && t_MipColorGreen <= 255)
                            {
                                t_Color[1] = t_MipColorGreen;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "mipColorBlue") == 0)
						{
							int t_MipColorBlue = Convert.ToInt32(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_MipColorBlue >= 0 && t_MipColorBlue <= 255)
                            {
                                t_Color[2] = t_MipColorBlue;
                            }
                            else throw new System.FormatException();
                        }
					}
					n_XMLReader.Read();	
				}
				// FromArgb with three arguments sets alpha to 255, so the MIP colour is always
				// fully opaque. The colour is assigned only if the loop finishes; a failing
				// channel leaves the previous MIP colour in place.
				DataLoader.Default_MipColor = System.Drawing.Color.FromArgb(t_Color[0], t_Color[1], t_Color[2]);
			}
			catch(System.FormatException)
			{
				#region Error handling

				throw new System.FormatException("An error during reading " + this.m_FileName + " has occured.\n The format of the " + n_XMLReader.GetAttribute(0) + " value is not correct.");
				
				#endregion
			}
		}

		
		/// <summary>
		/// Reads the contour thresholds, exponent, transfer function weight and colour channels,
		/// assigning the scalars as they come and the colour once at the end.
		/// </summary>
		private void read_ContourSettings(XmlNodeReader n_XMLReader)
		{
			int[] t_Color = null; 
			
			n_XMLReader.Read();
			try
			{
				// Channels missing from the file stay 0 in the resulting colour.
				t_Color =  new int[3];
				t_Color.Initialize();

				while(n_XMLReader.NodeType != System.Xml.XmlNodeType.EndElement)
				{
					if(n_XMLReader.NodeType != XmlNodeType.Comment)
					{
						if(string.CompareOrdinal(n_XMLReader.GetAttribute(0), "contourThreshold") == 0)
						{
							float t_ContourThreshold = Convert.ToSingle(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_ContourThreshold >= 0.0f && t_ContourThreshold <= 1.0f)
                            {
                                DataLoader.Default_ContourThreshold = t_ContourThreshold;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "contourGradientThreshold") == 0)
						{
							float t_ContourGradientThreshold = Convert.ToSingle(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_ContourGradientThreshold >= 0.0f && t_ContourGradientThreshold <= 1.0f)
                            {
                                DataLoader.Default_ContourGradientThreshold = t_ContourGradientThreshold;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "contourExponent") == 0)
						{
							// The exponent is the only contour value with no range check; any
							// value that fits in an Int32 is accepted, and a larger value raises
							// OverflowException rather than FormatException.
							DataLoader.Default_ContourExponent = Convert.ToInt32(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
						}
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "ContourKTF") == 0)
						{
							float t_ContourKTF = Convert.ToSingle(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_ContourKTF >= 0.0f && t_ContourKTF <= 1.0f)
                            {
                                DataLoader.Default_ContourKTF = t_ContourKTF;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "contourColorRed") == 0)
						{
							int t_ContourColorRed = Convert.ToInt32(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_ContourColorRed >= 0 && t_ContourColorRed <= 255)
                            {
                                t_Color[0] = t_ContourColorRed;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "contourColorGreen") == 0)
						{
							int t_ContourColorGreen = Convert.ToInt32(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_ContourColorGreen >= 0 && t_ContourColorGreen <= 255)
                            {
                                t_Color[1] = t_ContourColorGreen;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "contourColorBlue") == 0)
						{
							int t_ContourColorBlue = Convert.ToInt32(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_ContourColorBlue >= 0 && t_ContourColorBlue <= 255)
                            {
                                t_Color[2] = t_ContourColorBlue;
                            }
                            else throw new System.FormatException();
                        }
					}
					n_XMLReader.Read();	
				}
				// Alpha is 255, as in read_MIPSettings; a failure anywhere in the section leaves
				// the previous contour colour unchanged.
				DataLoader.Default_ContourColor = System.Drawing.Color.FromArgb(t_Color[0], t_Color[1], t_Color[2]);
			}
			catch(System.FormatException)
			{
				#region Error handling

				throw new System.FormatException("An error during reading " + this.m_FileName + " has occured.\n The format of the " + n_XMLReader.GetAttribute(0) + " value is not correct.");
				
				#endregion
			}
		}

		
		/// <summary>
		/// Reads the tone thresholds, the warm and cold weights, the tone transfer function weight
		/// and two colours. The two colours are filled from separate channel keys and assigned
		/// together after the loop.
		/// </summary>
		private void read_ToneSettings(XmlNodeReader n_XMLReader)
		{
			int[] t_WarmColor = null, t_ColdColor = null;
			
			n_XMLReader.Read();
			try
			{
				// Both colour arrays start at zero, so a missing channel gives 0 in that colour.
				t_WarmColor =  new int[3];
				t_WarmColor.Initialize();
				t_ColdColor =  new int[3];
				t_ColdColor.Initialize();

				while(n_XMLReader.NodeType != System.Xml.XmlNodeType.EndElement)
				{
					if(n_XMLReader.NodeType != XmlNodeType.Comment)
					{
						if(string.CompareOrdinal(n_XMLReader.GetAttribute(0), "toneThreshold") == 0)
						{
							float t_ToneThreshold = Convert.ToSingle(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_ToneThreshold >= 0.0f && t_ToneThreshold <= 1.0f)
                            {
                                DataLoader.Default_ToneThreshold = t_ToneThreshold;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "toneMagnitudeThreshold") == 0)
						{
							float t_ToneMagnitudeThreshold = Convert.ToSingle(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_ToneMagnitudeThreshold >= 0.0f && t_ToneMagnitudeThreshold <= 1.0f)
                            {
                                DataLoader.Default_ToneMagnitudeThreshold = t_ToneMagnitudeThreshold;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "toneKWarm") == 0)
						{
							float t_ToneKWarm = Convert.ToSingle(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_ToneKWarm >= 0.0f && t_ToneKWarm <= 1.0f)
                            {
                                DataLoader.Default_ToneKWarm = t_ToneKWarm;                               
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "toneKCold") == 0)
						{
							float t_ToneKCold = Convert.ToSingle(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_ToneKCold >= 0.0f && t_ToneKCold <= 1.0f)
                            {
                                DataLoader.Default_ToneKCold = t_ToneKCold;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "ToneKTF") == 0)
						{
							float t_ToneKTF = Convert.ToSingle(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_ToneKTF >= 0.0f && t_ToneKTF <= 1.0f)
                            {
                                DataLoader.Default_ToneKTF = t_ToneKTF;
                            }

                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "toneWarmRed") == 0)
						{
							int t_ToneWarmRed = Convert.ToInt32(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_ToneWarmRed >= 0 && t_ToneWarmRed <= 255)
                            {
                                t_WarmColor[0] = t_ToneWarmRed;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "toneWarmGreen") == 0)
						{
							int t_ToneWarmGreen = Convert.ToInt32(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_ToneWarmGreen >= 0 && t_ToneWarmGreen <= 255)
                            {
                                t_WarmColor[1] = t_ToneWarmGreen;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "toneWarmBlue") == 0)
						{
							int t_ToneWarmBlue = Convert.ToInt32(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);							
                            if (t_ToneWarmBlue >= 0 && t_ToneWarmBlue <= 255)
                            {
                                t_WarmColor[2] = t_ToneWarmBlue;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "toneColdRed") == 0)
						{
							int t_ToneColdRed = Convert.ToInt32(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_ToneColdRed >= 0 && t_ToneColdRed <= 255)
                            {
                                t_ColdColor[0] = t_ToneColdRed;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "toneColdGreen") == 0)
						{
							int t_ToneColdGreen = Convert.ToInt32(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_ToneColdGreen >= 0 && t_ToneColdGreen <= 255)
                            {
                                t_ColdColor[1] = t_ToneColdGreen;
                            }
                            else throw new System.FormatException();
                        }
						else if (string.CompareOrdinal(n_XMLReader.GetAttribute(0), "toneColdBlue") == 0)
						{
							int t_ToneColdBlue = Convert.ToInt32(n_XMLReader.GetAttribute(1), NumberFormatInfo.InvariantInfo);
                            if (t_ToneColdBlue >= 0 && t_ToneColdBlue <= 255)
                            {
                                t_ColdColor[2] = t_ToneColdBlue;
                            }
                            else throw new System.FormatException();
                        }	
					}
					n_XMLReader.Read();	
				}
				// Both colours are built with alpha 255, and both are assigned only when the whole
				// section has been read without error.
				DataLoader.Default_ToneWarmColor = System.Drawing.Color.FromArgb(t_WarmColor[0], t_WarmColor[1], t_WarmColor[2]);
				DataLoader.Default_ToneColdColor = System.Drawing.Color.FromArgb(t_ColdColor[0], t_ColdColor[1], t_ColdColor[2]);
			}
			catch(System.FormatException)
			{
				#region Error handling

				// Because the warm and cold colours are assigned only after the loop, a failure
				// leaves both at their previous values, while scalar tone values read before the
				// failure stay applied.
				throw new System.FormatException("An error during reading " + this.m_FileName + " has occured.\n The format of the " + n_XMLReader.GetAttribute(0) + " value is not correct.");
				
				#endregion
			}
		}

		#endregion

		#region Write functions

		//write a whole configuration file, n_NewValues holds the values in the order the section writers take them
		public unsafe void save_ConfigFile(Array n_NewValues)
		{
			// Writes the file in full; the writer creates the file, or overwrites it if it already
			// exists. The values are not range-checked here, so an out-of-range value is saved and
			// rejected only when the file is loaded again.
			XmlTextWriter t_SaveConfigFile = null;
			// Shared cursor into n_NewValues. Each section writer reads the element at this index
			// and increments it through the pointer, so the array must hold 37 values in write
			// order: indices 0 to 5 for appSettings, 6 to 9 for Phong shading, 10 to 12 for
			// optimation, 13 to 14 for depth cueing, 15 to 18 for MIP, 19 to 25 for contour and 26
			// to 36 for tone.
			int t_Index = 0;

			try
			{
				// UTF-8 is the encoding the XmlTextWriter declares in the XML header and uses for
				// the file.
				t_SaveConfigFile = new XmlTextWriter(this.m_FilePath, System.Text.Encoding.UTF8);
				t_SaveConfigFile.Formatting = Formatting.Indented;
				t_SaveConfigFile.WriteStartDocument();
				// The root name must be exactly "configuration", because load_ConfigFile rejects
				// any other root.
				t_SaveConfigFile.WriteStartElement("configuration");
				// The call order fixes both the section order in the file and the order in which
				// values are taken from the array. With fewer than 37 values, GetValue throws
				// partway through and the file is left truncated.
				this.save_DatafileSettings(t_SaveConfigFile, n_NewValues, &t_Index);
				this.save_PhongShadingSettings(t_SaveConfigFile, n_NewValues, &t_Index);
				this.save_OptimationSettings(t_SaveConfigFile, n_NewValues, &t_Index);
				this.save_DepthCueingSettings(t_SaveConfigFile, n_NewValues, &t_Index);
				this.save_MIPSettings(t_SaveConfigFile, n_NewValues, &t_Index);
				this.save_ContourSettings(t_SaveConfigFile, n_NewValues, &t_Index);
				this.save_ToneSettings(t_SaveConfigFile, n_NewValues, &t_Index);
				t_SaveConfigFile.WriteEndElement();
				// WriteEndDocument closes any elements that are still open before the writer is
				// closed.
				t_SaveConfigFile.WriteEndDocument();
			}
			finally
			{
				// Closing in finally releases the file even when a section writer throws, so the
				// file can be opened again afterwards.
				if(t_SaveConfigFile != null) t_SaveConfigFile.Close();
			}
		}


		//write a transfer function to XML-file, as load_Transferfunction reads it (attributes by position: position first)
		public void save_Transferfunction(Transferfunction n_Transferfunction)
		{
			XmlTextWriter t_SaveTransFunc = null;
			IDictionaryEnumerator t_Enumerator = null;

			try
			{
				// Creates or overwrites the file at the parser's path.
				t_SaveTransFunc = new XmlTextWriter(this.m_FilePath, System.Text.Encoding.UTF8);
				t_SaveTransFunc.Formatting = Formatting.Indented;
				t_SaveTransFunc.WriteStartDocument();
				// The root name must match the "Transferfunction" check in load_Transferfunction.
				t_SaveTransFunc.WriteStartElement("Transferfunction");
				// Written for completeness of the file format; load_Transferfunction reads this
				// attribute into a local value only.
				t_SaveTransFunc.WriteAttributeString("functionLength", Convert.ToString(n_Transferfunction.FunctionLength, NumberFormatInfo.InvariantInfo));
				t_SaveTransFunc.WriteStartElement("opacitySamples");
				// The count written here is the number of sample elements that follow, and
				// load_Transferfunction uses it as its loop count.
				t_SaveTransFunc.WriteAttributeString("length", Convert.ToString(n_Transferfunction.OpacitySamples.Count, NumberFormatInfo.InvariantInfo));
				// Hashtable enumeration order is unspecified, so sample elements come out
				// unsorted; loading does not depend on their order, since the samples go back into
				// a hashtable.
				t_Enumerator = n_Transferfunction.OpacitySamples.GetEnumerator();
				while(t_Enumerator.MoveNext())
				{
					t_SaveTransFunc.WriteStartElement("sample");
					// The position attribute is written first so that it has attribute index 0 on
					// load. The "R" round-trip format preserves the exact float, which matters
					// because the position is reused as the hashtable key.
					t_SaveTransFunc.WriteAttributeString("position", Convert.ToSingle(t_Enumerator.Key, NumberFormatInfo.InvariantInfo).ToString("R", NumberFormatInfo.InvariantInfo));
					// Opacity is the second attribute, index 1 on load, and is also written in
					// round-trip form.
					t_SaveTransFunc.WriteAttributeString("opacity", Convert.ToSingle(t_Enumerator.Value, NumberFormatInfo.InvariantInfo).ToString("R", NumberFormatInfo.InvariantInfo));
					t_SaveTransFunc.WriteEndElement();
				}
				t_SaveTransFunc.WriteEndElement();
				t_SaveTransFunc.WriteStartElement("colorSamples");
				t_SaveTransFunc.WriteAttributeString("length", Convert.ToString(n_Transferfunction.ColorSamples.Count, NumberFormatInfo.InvariantInfo));
				t_Enumerator = n_Transferfunction.ColorSamples.GetEnumerator();
				while(t_Enumerator.MoveNext())
				{
					t_SaveTransFunc.WriteStartElement("sample");
					t_SaveTransFunc.WriteAttributeString("position", Convert.ToSingle(t_Enumerator.Key, NumberFormatInfo.InvariantInfo).ToString("R", NumberFormatInfo.InvariantInfo));
					// The colour is written as a signed decimal ARGB integer, matching the
					// Convert.ToInt32 parse on load.
					t_SaveTransFunc.WriteAttributeString("color", Convert.ToString(Convert.ToInt32(t_Enumerator.Value, NumberFormatInfo.InvariantInfo), NumberFormatInfo.InvariantInfo));
					t_SaveTransFunc.WriteEndElement();
				}
				t_SaveTransFunc.WriteEndElement();
				t_SaveTransFunc.WriteStartElement("interpolationFactor");
				// "value" is the element's only attribute, so load_Transferfunction finds it at
				// index 0.
				t_SaveTransFunc.WriteAttributeString("value", n_Transferfunction.InterpolationFactor.ToString("R", NumberFormatInfo.InvariantInfo));
				t_SaveTransFunc.WriteEndElement();
				t_SaveTransFunc.WriteStartElement("backColor");
				// ToArgb packs the alpha together with the colour, so transparency survives the
				// round trip through Color.FromArgb(int).
				t_SaveTransFunc.WriteAttributeString("value", Convert.ToString(n_Transferfunction.BackColor.ToArgb(), NumberFormatInfo.InvariantInfo));
				t_SaveTransFunc.WriteEndElement();
				// This call closes the Transferfunction root element.
				t_SaveTransFunc.WriteEndElement();
				t_SaveTransFunc.WriteEndDocument();
			}
			finally
			{
				if(t_SaveTransFunc != null) t_SaveTransFunc.Close();
			}
		}


		//write all Volume.cs relevant variables to XML-file
		private unsafe void save_DatafileSettings(XmlTextWriter n_SaveConfigFile, Array n_NewValues, int* n_Index)
		{
			// Writes six add elements in a fixed key order. The keys are the ones
			// read_DatafileSettings matches, with the key attribute first and the value second,
			// because the reader selects them by attribute position.
			n_SaveConfigFile.WriteStartElement("appSettings");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "densityScope");
			// Convert.ToString with the invariant format gives a dot as the decimal separator,
			// which matches the invariant parse on load; the value at index 0 becomes
			// densityScope.
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "dataFileDirectory");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "maskFileDirectory");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "transFuncFileDirectory");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "configFileDirectory");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "maxUsableMemory");
			// Sixth and last appSettings value, at index 5.
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			// Closes appSettings; the next section writer starts at index 6.
			n_SaveConfigFile.WriteEndElement();
		}


		//write Phong Shading relevant variables to XML-file
		private unsafe void save_PhongShadingSettings(XmlTextWriter n_SaveConfigFile, Array n_NewValues, int* n_Index)
		{
			// Writes ambient, diffuse, specular and spExponent from indices 6 to 9.
			n_SaveConfigFile.WriteStartElement("phongShadingSettings");
			// These XML comments are for people editing the file; the readers step over comment
			// nodes.
			n_SaveConfigFile.WriteComment("  The ambient value must be between 0.0 and 1.0 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "ambient");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The diffuse value must be between 0.0 and 1.0 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "diffuse");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The specular value must be between 0.0 and 1.0 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "specular");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			// No hint comment precedes spExponent, although the reader still requires it to be
			// between 0 and 999.
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "spExponent");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteEndElement();
		}


		//write optimation relevant variables to XML-file
		private unsafe void save_OptimationSettings(XmlTextWriter n_SaveConfigFile, Array n_NewValues, int* n_Index)
		{
			// Writes samplingDistance, gradientThreshold and opacityThreshold from indices 10 to
			// 12.
			n_SaveConfigFile.WriteStartElement("optimationSettings");
			n_SaveConfigFile.WriteComment("  The samplingDistance value must be between 0.0 and 2.0 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "samplingDistance");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The gradientThreshold value must be between 0.0 and 1.0 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "gradientThreshold");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The opacityThreshold value must be between 0.0 and 1.0 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "opacityThreshold");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteEndElement();
		}

		
		//write depth cueing relevant variables to XML-file
		private unsafe void save_DepthCueingSettings(XmlTextWriter n_SaveConfigFile, Array n_NewValues, int* n_Index)
		{
			// Writes K1 and K2 from indices 13 and 14.
			n_SaveConfigFile.WriteStartElement("depthCueingSettings");
			// The 0.01 lower bound stated here is the one read_DepthCueingSettings enforces.
			n_SaveConfigFile.WriteComment("  The K1 value must be between 0.01 and 1.0 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "K1");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++; 
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The K2 value must be between 0.0 and 1.0 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "K2");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteEndElement();
		}

	
		//write MIP relevant variables to XML-file
		private unsafe void save_MIPSettings(XmlTextWriter n_SaveConfigFile, Array n_NewValues, int* n_Index)
		{
			// Writes the threshold and the red, green and blue channels from indices 15 to 18; on
			// load the three channels are combined into one opaque colour.
			n_SaveConfigFile.WriteStartElement("mipSettings");
			// 4095 matches the upper bound checked by read_MIPSettings.
			n_SaveConfigFile.WriteComment("  The mipThreshold value must be between 0 and 4095 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "mipThreshold");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The mipColorRed value must be between 0 and 255 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "mipColorRed");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The mipColorGreen value must be between 0 and 255 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "mipColorGreen");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The mipColorBlue value must be between 0 and 255 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "mipColorBlue");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteEndElement();
		}

		
		//write contour relevant variables to XML-file
		private unsafe void save_ContourSettings(XmlTextWriter n_SaveConfigFile, Array n_NewValues, int* n_Index)
		{
			// Writes seven values from indices 19 to 25: two thresholds, the exponent, the KTF
			// weight and the three colour channels.
			n_SaveConfigFile.WriteStartElement("contourSettings");
			n_SaveConfigFile.WriteComment("  The contourThreshold value must be between 0.0 and 1.0 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "contourThreshold");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The contourGradientThreshold value must be between 0.0 and 1.0 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "contourGradientThreshold");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			// contourExponent is written without a hint comment, since its reader applies no range
			// check.
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "contourExponent");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The ContourKTF value must be between 0.0 and 1.0 ");
			n_SaveConfigFile.WriteStartElement("add");
			// The capitalised key must stay as written here, because the reader compares keys
			// ordinally.
			n_SaveConfigFile.WriteAttributeString("key", "ContourKTF");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The contourColorRed value must be between 0 and 255 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "contourColorRed");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The contourColorGreen value must be between 0 and 255 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "contourColorGreen");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The contourColorBlue value must be between 0 and 255 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "contourColorBlue");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteEndElement();
		}

		
		//write tone relevant variables to XML-file
		private unsafe void save_ToneSettings(XmlTextWriter n_SaveConfigFile, Array n_NewValues, int* n_Index)
		{
			// Writes the last eleven values, indices 26 to 36: four tone factors, ToneKTF, then
			// the warm and the cold red, green and blue channels.
			n_SaveConfigFile.WriteStartElement("toneSettings");
			n_SaveConfigFile.WriteComment("  The toneThreshold value must be between 0.0 and 1.0 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "toneThreshold");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The toneMagnitudeThreshold value must be between 0.0 and 1.0 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "toneMagnitudeThreshold");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The toneKWarm value must be between 0.0 and 1.0 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "toneKWarm");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The toneKCold value must be between 0.0 and 1.0 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "toneKCold");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The ToneKTF value must be between 0.0 and 1.0 ");
			n_SaveConfigFile.WriteStartElement("add");
			// The capitalised key matches the ordinal comparison in read_ToneSettings.
			n_SaveConfigFile.WriteAttributeString("key", "ToneKTF");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The toneWarmRed value must be between 0 and 255 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "toneWarmRed");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The toneWarmGreen value must be between 0 and 255 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "toneWarmGreen");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The toneWarmBlue value must be between 0 and 255 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "toneWarmBlue");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The toneColdRed value must be between 0 and 255 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "toneColdRed");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The toneColdGreen value must be between 0 and 255 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "toneColdGreen");
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			n_SaveConfigFile.WriteComment("  The toneColdBlue value must be between 0 and 255 ");
			n_SaveConfigFile.WriteStartElement("add");
			n_SaveConfigFile.WriteAttributeString("key", "toneColdBlue");
			// The value at index 36 is the last one the configuration file uses; any further array
			// elements are never read.
			n_SaveConfigFile.WriteAttributeString("value", Convert.ToString(n_NewValues.GetValue(*n_Index), NumberFormatInfo.InvariantInfo));
			(*n_Index)++;
			n_SaveConfigFile.WriteEndElement();
			// Closes toneSettings; save_ConfigFile then closes the configuration root element and
			// the document.
			n_SaveConfigFile.WriteEndElement();
		}
		#endregion

		#endregion

	} //end: class XMLParser
} //end: namespace Tools
