/*
 * Builds a read-only text report of a LAS file's header and variable length records when the form
 * loads. The caller must assign m_las before the form is shown, because LidarFileInfo_Load reads
 * its Filename, Header and HeaderVLRs with no null check. Each header field becomes one
 * tab-aligned line, followed by one block per VLR. Records with three particular IDs are parsed
 * into local structures, and a record with ID 4 and a matching user ID is decoded as a file time.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using CALTEVO.GeoTiffLib;
using CALTEVO.LASLib;


namespace CALTEVO.PointVue
{
	public class LidarFileInfo : System.Windows.Forms.Form
	{
		private Infragistics.Win.UltraWinEditors.UltraTextEditor uteFileInfo;
		private System.ComponentModel.Container components = null;

		public LidarFileInfo()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(LidarFileInfo));
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			this.uteFileInfo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			((System.ComponentModel.ISupportInitialize)(this.uteFileInfo)).BeginInit();
			this.SuspendLayout();
			// 
			// uteFileInfo
			// 
			this.uteFileInfo.AccessibleDescription = resources.GetString("uteFileInfo.AccessibleDescription");
			this.uteFileInfo.AccessibleName = resources.GetString("uteFileInfo.AccessibleName");
			this.uteFileInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("uteFileInfo.Anchor")));
			appearance1.FontData.BoldAsString = resources.GetString("resource.BoldAsString");
			appearance1.FontData.ItalicAsString = resources.GetString("resource.ItalicAsString");
			appearance1.FontData.Name = resources.GetString("resource.Name");
			appearance1.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints")));
			appearance1.FontData.StrikeoutAsString = resources.GetString("resource.StrikeoutAsString");
			appearance1.FontData.UnderlineAsString = resources.GetString("resource.UnderlineAsString");
			this.uteFileInfo.Appearance = appearance1;
			this.uteFileInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("uteFileInfo.BackgroundImage")));
			this.uteFileInfo.CausesValidation = false;
			this.uteFileInfo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("uteFileInfo.Dock")));
			this.uteFileInfo.Enabled = ((bool)(resources.GetObject("uteFileInfo.Enabled")));
			this.uteFileInfo.Font = ((System.Drawing.Font)(resources.GetObject("uteFileInfo.Font")));
			this.uteFileInfo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("uteFileInfo.ImeMode")));
			this.uteFileInfo.Location = ((System.Drawing.Point)(resources.GetObject("uteFileInfo.Location")));
			this.uteFileInfo.Multiline = true;
			this.uteFileInfo.Name = "uteFileInfo";
			this.uteFileInfo.ReadOnly = true;
			this.uteFileInfo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("uteFileInfo.RightToLeft")));
			this.uteFileInfo.Scrollbars = System.Windows.Forms.ScrollBars.Both;
			this.uteFileInfo.Size = ((System.Drawing.Size)(resources.GetObject("uteFileInfo.Size")));
			this.uteFileInfo.TabIndex = ((int)(resources.GetObject("uteFileInfo.TabIndex")));
			this.uteFileInfo.Text = resources.GetString("uteFileInfo.Text");
			this.uteFileInfo.Visible = ((bool)(resources.GetObject("uteFileInfo.Visible")));
			this.uteFileInfo.WordWrap = false;
			// 
			// LidarFileInfo
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.uteFileInfo);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "LidarFileInfo";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.LidarFileInfo_Load);
			((System.ComponentModel.ISupportInitialize)(this.uteFileInfo)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public LAS m_las;
		private void LidarFileInfo_Load(object sender, System.EventArgs e)
		{
			//create the text
			int	i, j;
			uteFileInfo.Text = Strings.GetString("Information for: ") +  m_las.Filename + "\r\n\r\n";
			string	strGUID;
			LASHdr hdr = m_las.Header;
			byte [] aby8 = hdr.abyGUID4;
			// The GUID counts as unset only if all eight trailing bytes and the three leading
			// fields are zero.
			bool	bGUIDZero = true;
			for (i = 0; i < 8; ++i)
				if (aby8[i] != 0)
				{
					bGUIDZero = false;
					break;
				}

			if (!bGUIDZero || hdr.uiGUID1 != 0 || hdr.usGUID2 != 0 || hdr.usGUID3 != 0)
			{
				strGUID = Strings.GetString("GUID:  {");
				// Example: uiGUID1 0x1A2B3C4D, usGUID2 0x12 and usGUID3 0xFF give
				// "1A2B3C4D-0012-00FF-". Bytes 0-1 then add four hex digits and bytes 2-7 twelve
				// more, giving the usual 8-4-4-4-12 GUID layout.
				strGUID += String.Format("{0:X8}-{1:X4}-{2:X4}-", hdr.uiGUID1, hdr.usGUID2, hdr.usGUID3);
				for (i = 0; i < 2; ++i)
				{
					strGUID += String.Format("{0:X2}", hdr.abyGUID4[i]);
				}
				strGUID += "-";
				for (i = 2; i < 8; ++i)
				{
					strGUID += String.Format("{0:X2}", hdr.abyGUID4[i]);
				}
				strGUID += "}";
			}
			else
				strGUID = Strings.GetString("GUID:") + "\t\t\t" + Strings.GetString("not set");
			uteFileInfo.Text += strGUID + "\r\n";
			string strOut = Strings.GetString("Version:") + "\t\t\t" + hdr.byVersionMajor.ToString() + "." + hdr.byVersionMinor.ToString();
			uteFileInfo.Text += strOut + "\r\n";
			// Fixed-width header strings are padded with NUL characters, which are stripped before
			// display.
			strOut = Strings.GetString("System Identifier:")
				+ "\t\t" + hdr.strSystemID.Replace("\0", "");
			uteFileInfo.Text += strOut + "\r\n";
			strOut = Strings.GetString("Generating Software:")
				+ "\t" + hdr.strAuthoringSw.Replace("\0", "");
			uteFileInfo.Text += strOut + "\r\n";
			strOut = Strings.GetString("Flight Date Julian:")
				+ "\t\t" + hdr.usFlightJulianDate.ToString();
			uteFileInfo.Text += strOut + "\r\n";
			strOut = Strings.GetString("Year:")
				+ "\t\t\t" + hdr.usYear.ToString();
			uteFileInfo.Text += strOut + "\r\n";
			strOut = Strings.GetString("Header Size:")
				+ "\t\t" + hdr.usHeaderSize.ToString();
			uteFileInfo.Text += strOut + "\r\n";
			strOut = Strings.GetString("Offset to data:")
				+ "\t\t" + hdr.uiOffsetToData.ToString();
			uteFileInfo.Text += strOut + "\r\n";
			strOut = Strings.GetString("Variable length records:")
				+ "\t" + hdr.uiNumVLRs.ToString();
			uteFileInfo.Text += strOut + "\r\n";
			strOut = Strings.GetString("Point Data Format(0-99):")
				+ "\t" + hdr.byPointDataFormatID.ToString();
			uteFileInfo.Text += strOut + "\r\n";
			strOut = Strings.GetString("Point Data Record Length:")
				+ "\t" + hdr.usPointDataRecordLen.ToString();
			uteFileInfo.Text += strOut + "\r\n";
			strOut = Strings.GetString("Number of point records:")
				+ "\t" + hdr.uiNumPointRecords.ToString("N0");
			uteFileInfo.Text += strOut + "\r\n";
			strOut = Strings.GetString("  by return:")
				+ "\t\t";
			// Exactly five per-return counts are listed, numbered from 1 in the text;
			// auiNumPointsByReturn must hold at least five entries.
			for (i = 0; i < 5; ++i)
				strOut = strOut + "[" + (i+1).ToString() + "]- " + hdr.auiNumPointsByReturn[i].ToString("N0") + "  ";
			uteFileInfo.Text += strOut + "\r\n";
			strOut = Strings.GetString("XYZ scales :") + "\t\t"
				+ hdr.dXScale.ToString() + "  "
				+ hdr.dYScale.ToString() + "  "
				+ hdr.dZScale.ToString();
			uteFileInfo.Text += strOut + "\r\n";
			strOut = Strings.GetString("XYZ offsets:") + "\t\t"
				+ hdr.dXOffset.ToString() + "  "
				+ hdr.dYOffset.ToString() + "  "
				+ hdr.dZOffset.ToString();
			uteFileInfo.Text += strOut + "\r\n";
			strOut = Strings.GetString("Min XYZs:") + "\t\t"
				+ hdr.dMinX.ToString("N6").PadLeft(15) + "    "
				+ hdr.dMinY.ToString("N6").PadLeft(15) + "    "
				+ hdr.dMinZ.ToString("N6").PadLeft(15);
			uteFileInfo.Text += strOut + "\r\n";
			strOut = Strings.GetString("Max XYZs:") + "\t\t"
				+ hdr.dMaxX.ToString("N6").PadLeft(15)
				+ "    " + hdr.dMaxY.ToString("N6").PadLeft(15)
				+ "    " + hdr.dMaxZ.ToString("N6").PadLeft(15);
			uteFileInfo.Text += strOut + "\r\n";
			double []	adValues = null;
			char []		acValues = null;
			sGeoKeys	geoKeys = new sGeoKeys();
			BinaryReader vlrReader;
			i = 0;
			foreach(LASVLRHdr vlr in m_las.HeaderVLRs)
			{
				uteFileInfo.Text += Strings.GetString("Variable Length Record ") + (++i).ToString() + "\r\n";
				uteFileInfo.Text += "\t" + Strings.GetString("User ID: ") + "\t\t"
					+ vlr.strUserID.Replace("\0", "") + "\r\n";
				uteFileInfo.Text += "\t" + Strings.GetString("Record ID: ") + "\t"
					+ vlr.usRecordID.ToString() + "\r\n";
				uteFileInfo.Text += "\t" + Strings.GetString("Length After Header: ") 
					+ vlr.usRecordLengthAfterHeader + "\r\n";
				uteFileInfo.Text += "\t" + Strings.GetString("Description: ") + "\t"
					+ vlr.strDescription.Replace("\0", "") + "\r\n";
				// The stream is limited to usRecordLengthAfterHeader bytes, so a read past the
				// record's declared length throws EndOfStreamException instead of reading further
				// bytes of abyData.
				vlrReader = new BinaryReader(new MemoryStream ( vlr.abyData, 0, vlr.usRecordLengthAfterHeader));
				//if the record is a geotiff

				switch(vlr.usRecordID)
				{
					case 34735 :
						// Layout read here: four UInt16 header fields, then wNumberOfKeys entries
						// of four UInt16 each; for example, 3 keys need 8 + 3*8 = 32 bytes.
						geoKeys.wKeyDirectoryVersion = vlrReader.ReadUInt16();
						geoKeys.wKeyRevision = vlrReader.ReadUInt16();
						geoKeys.wMinorRevision = vlrReader.ReadUInt16();
						geoKeys.wNumberOfKeys = vlrReader.ReadUInt16();
						geoKeys.aKeys = new sGeoKeys.sKeyEntry[geoKeys.wNumberOfKeys];
						for(j = 0; j < geoKeys.aKeys.Length; ++j)
						{
							geoKeys.aKeys[j].wKeyID = vlrReader.ReadUInt16();
							geoKeys.aKeys[j].wTIFFTagLocation = vlrReader.ReadUInt16();
							geoKeys.aKeys[j].wCount = vlrReader.ReadUInt16();
							geoKeys.aKeys[j].wValue_Offset = vlrReader.ReadUInt16();
						}
						break;
					case 34736 :
						// Integer division drops a partial trailing value: a 20-byte record yields
						// two doubles and its last 4 bytes are ignored.
						adValues = new double[vlr.usRecordLengthAfterHeader / 8];
						for(j = 0; j < adValues.Length; ++j)
						{
							adValues[j] = vlrReader.ReadDouble();
						}
						break;
					case 34737 :
						acValues = new char[vlr.usRecordLengthAfterHeader];
						for(j = 0; j < acValues.Length; ++j)
						{
							// Each byte is widened directly to a char, so only single-byte
							// characters come through unchanged.
							acValues[j] = (char)vlrReader.ReadByte();
						}
						break;
				}
				//if it's our file time, get it to display in clear text
				if (vlr.usRecordID == 4 && vlr.strUserID == "CALTEVO")
				{
					// This reader covers all of abyData, not just the declared length. The two
					// leading bytes are skipped, and the next eight are read as a Windows FILETIME
					// (100-nanosecond ticks since 1601 UTC) and shown in local time.
					BinaryReader timestampReader = new BinaryReader(new MemoryStream(vlr.abyData));
					timestampReader.ReadByte();    timestampReader.ReadByte();
					long l = timestampReader.ReadInt64();
					uteFileInfo.Text += "\t" + DateTime.FromFileTimeUtc(l).ToLocalTime().ToString().Replace("\0","") + "\r\n";
					timestampReader.Close();
				}
			}
			// Places the caret at the start with nothing selected once the text is built.
			this.uteFileInfo.Select(0, 0);


		}
	}
}
