using System;
using System.Runtime.InteropServices;
using CALTEVO.TiffLib;

namespace CALTEVO.GeoTiffLib
{
    // Model type keys
    public enum ModelType : short
    { 
        ModelTypeProjected = 1,  //projection coordinates
        ModelTypeGeographic = 2, //geographic latitude-longitude
        ModelTypeGeoCentric = 3, //Geocentric (X,Y,Z) coordinates

		ModelProjected = 1,
		ModelGeographic = 2,
		ModelGeocentric = 3
    }

    //GeoTIFF GeoKeyID codes
    public enum Common : System.Int16
    {
        //This should be useful for users to define their own GeoKeys
        KvUndefined = 0,  //* private or begin/end user block
        KvUserDefined = 32767,//User-Defined Value Code
    }

    //simple GEOTIFF interface - wrapper around libgeotiff.dll
    public abstract class GEOTIFF
    {
        //Opens a GeoTIFF File for reading.  
        //  filename	the name of the file desired to open for reading. 
        //  mode	the symbolic mode of the open.  Only 'r', 'r+' and 'rb' are supported for the 
        //          read only and read/write cases. 
        //returns handle to tif file presented as a pointer to structured data.
        [DllImport("libgeotiff.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr XTIFFOpen(string filename, string mode);

        //call this to close the tif file
        [DllImport("libgeotiff.dll", CharSet = CharSet.Ansi)]
        public static extern void XTIFFClose(IntPtr tif);
 
        //Create new geotiff handle.
        //tif the libtiff TIFF handle
        //returns the geotiff handle
        [DllImport("libgeotiff.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr GTIFNew(IntPtr tif);

        //free geotiff handle
        /// Destroy information associated with an open GeoTIFF handle.
        /// The passed in GeoTIFF handle is destroyed (the TIFF handle is untouched).
        /// This is typically called within a XTIFFClose() function on a TIFF handle that has a GeoTIFF handle attached.
        [DllImport("libgeotiff.dll", CharSet = CharSet.Ansi)]  
        public static extern void GTIFFree(IntPtr gtif);

        //key is;ModelPixelScaleTag,  ModelPixelScaleTag, ModelTransformationTag
        /// Set key value.
        /// keyId	the desired key to set.
        /// type      type of tag, generally either INT or DOUBLE 
        /// count     set to 1 for simple keys. 
        [DllImport("libgeotiff.dll", CharSet = CharSet.Ansi)]
        public static extern int GTIFKeySet(IntPtr gtif, GeoKeyType keyID, TagType type, Int32 count, Int16 val);

        [DllImport("libgeotiff.dll", CharSet = CharSet.Ansi, EntryPoint = "GTIFKeySet")]
        public static extern int GTIFKeySetASC(IntPtr gtif, GeoKeyType keyID, TagType type, Int32 count, string str);

        /// Fetch a key value.   
        /// There must be GeoTIFF handle have been used to read the GeoTIFF file.
        /// Returns a single key.
        [DllImport("libgeotiff.dll", CharSet = CharSet.Ansi)]
        public static extern int GTIFKeyGet(IntPtr gtif, GeoKeyType key, ref Int16 val, Int32 index, Int32 count);

        //write the geotiff keys
        [DllImport("libgeotiff.dll", CharSet = CharSet.Ansi)]
        public static extern int GTIFWriteKeys(IntPtr gtif);

        //write a worldfile from the geotiff tags
        public static bool CreateTFWFile(string strGeoTiffFile, string strTFWFilename, bool bOverwriteExisting)
        {
            if (strTFWFilename == "")
                strTFWFilename = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(strGeoTiffFile),
                            System.IO.Path.GetFileNameWithoutExtension(strGeoTiffFile) + ".tfw");

            // Avoid launching the EXE if the file already exists
            if (!bOverwriteExisting && System.IO.File.Exists(strTFWFilename))
                return true;

            string exeFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
            exeFilePath += @"\NIIRS10";
            exeFilePath += @"\listgeo.exe";
            bool bTfw2 = System.IO.File.Exists(exeFilePath);
            if (!bTfw2)
                exeFilePath = "/usr/bin/listgeo";   // Debian's (geotiff-bin): "-tfw" writes <root>.tfw beside the GeoTIFF
            if (!System.IO.File.Exists(exeFilePath))
                return false;
            
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.Arguments = bTfw2 ? "-tfw2 \"" + strTFWFilename + "\" \"" + strGeoTiffFile + "\"" : "-tfw \"" + strGeoTiffFile + "\"";
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            p.StartInfo.FileName = exeFilePath;
            p.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(strGeoTiffFile);
            p.Start();
            p.WaitForExit();
            string strWritten = System.IO.Path.ChangeExtension(strGeoTiffFile, ".tfw");
            if (!bTfw2 && strWritten != strTFWFilename && System.IO.File.Exists(strWritten))
                System.IO.File.Copy(strWritten, strTFWFilename, true);

            return System.IO.File.Exists(strTFWFilename);
        }
    }
}
