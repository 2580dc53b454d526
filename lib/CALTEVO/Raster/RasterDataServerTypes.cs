using System;

namespace CALTEVO.Raster
{
	///<summary>
	///RasterDataServerException is a simple exception used to differentiate
	///messages coming from the data server from the other exceptions.
	///</summary>
	public class RasterDataServerException : Exception
	{
		public RasterDataServerException(string msg) : base(msg)
		{
		}
		public RasterDataServerException(string msg, Exception innerException) : base(msg,innerException)
		{
		}
	}

	///<summary>
	///Used to represent a Tile for an image where the image is composed of multiple
	///TIFF tiles. A tile array is an array of TileData objects. Tiles are used as an
	///optimization in the RasterServer to reuse up blocks of memory that would otherwise
	///be garbage collected. If an image is not tiled, then there is no need to allocate
	///memory in blocks for reuse. Doing so requires moving data and copying memory, which
	///could slow down the raster retrieval algorithms. So look out, when you set the tilesize
	///data elements on the DB that you are setting tile widths and heights that are the same
	///size as the image itself. Setting the RasterData tile width and height to 4096 x 4096 will
	///make the RasterServer think that the image is tiled, even though it is not really a TIFF
	///tiled image.
	///</summary>
	public class TileData
	{
		/// <summary>
		/// All bits set marks a tile with no assigned position; the parameterless constructor
		/// leaves both indices this way.
		/// </summary>
		public uint XTile = 0xffffffff;
		public uint YTile = 0xffffffff;
		public int SequenceNumber;
		public uint xo;
		public uint yo;
		public System.Array data;

		public TileData()
		{
		}
		public TileData(uint xTile, uint yTile, int nSeqNum, uint tileWidth, uint tileHeight)
		{
			XTile = xTile;
			YTile = yTile;
			SequenceNumber = nSeqNum;
			// The pixel origin is the tile index times the tile size, e.g. tile (2,3) with 256x256
			// tiles starts at xo=512, yo=768. The unsigned product wraps silently if it overflows.
			xo = xTile * tileWidth;
			yo = yTile * tileHeight;
		}
	}
	public class OverViewInfo
	{
		public UInt16 ovNum;
		public UInt32 width;
		public UInt32 height;

		public OverViewInfo()
		{
			ovNum = 0;
			width = 0;
			height = 0;
		}
		public OverViewInfo(UInt16 ovNum, UInt32 width, UInt32 height)
		{
			this.ovNum   = ovNum;
			this.width  = width;
			this.height = height;
		}
	}
	/// <summary>
	///  class used internally by the RasterServer to sort tiles
	/// </summary>
	public class compareTileSequenceNumber : System.Collections.IComparer
	{
		int System.Collections.IComparer.Compare(Object x, Object y)
		{
			// Sorts in ascending sequence order. Anything that is not a TileData throws
			// InvalidCastException.
			return ((TileData)x).SequenceNumber - ((TileData)y).SequenceNumber;
		}
	}
}
