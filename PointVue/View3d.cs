namespace CALTEVO.PointVue
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using System.Runtime.InteropServices;
	using Tao.OpenGl;
	using Tao.Platform.Windows;
	using CALTEVO.iDEMSLib;
	using CALTEVO.PointVue.EnumWindows;
	using QuaneRex;

	/// <summary>
	/// 3D view window of the point cloud.
	/// </summary>
	public class View3d : System.Windows.Forms.Form
	{
		//
		// Cross-hair constants.
		//
		private const int AXIS_LENGTH = 128;
		private const float NON_DEPTH = 0.9999f;

		//
		// Settings constants.
		//
		private const string STARTUP_VIEW3D_STATE = "STARTUP_VIEW3D_STATE";
		private const int DEFAULT_VIEW3D_STATE = (int)FormWindowState.Normal;

		public ViewSettingsData vsd = new ViewSettingsData();
		public int viewNumber = 1;

		// Create our color maps we need to convert depth and intensity to color.
		ElevationColorMap ecm = new ElevationColorMap();
		IntensityColorMap icm = new IntensityColorMap();
		IntensityColorMap rgbcm = new IntensityColorMap();
		
		// The transforms for the current view.
		
		private double[] modelViewMatrix  = new double[16];
		private double[] projectionMatrix = new double[16];
		private int[] viewPort            = new int[ 4 ];

		// From the mouse up and down events.

		private float scaledWorldPerPixel;
		private double prevThetaX;
		private double prevThetaZ;
		private FPoint3d prevCenter = new FPoint3d(0);
		private Point mouseAnchor = new Point(); 
		private bool bLeftMouseIsDown;
		private bool bMiddleMouseIsDown;
		int [] zoomBox1 = new Int32[2];
		int [] zoomBox2 = new Int32[2];
		private bool zoomBoxDrawn;

		// For resize etc.

		private bool bDrawFromData = true;
		
		// Crosshairs fonts.
		
		private int fontBase;

		// Stuff for the backing store.

		private byte[] bsRGBA;
		private float[] bsDepth;
		private int bsWidth;
		private int bsHeight;
		
		// Local instance of the Application Settings.
		private AppUserRegistrySetting aurs = new AppUserRegistrySetting("PointVue");
		private float zExagOffset;

		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
			private struct POINTFLOAT 
		{
			internal  float x;
			internal  float y;
		}

		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
			private struct GLYPHMETRICSFLOAT 
		{
			internal float        gmfBlackBoxX; 
			internal float        gmfBlackBoxY; 
			internal POINTFLOAT   gmfptGlyphOrigin; 
			internal float        gmfCellIncX;
			internal float        gmfCellIncY;
		}

		[DllImport("gdi32.dll")] public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

		[DllImport("gdi32")]
		public static extern int GetDeviceCaps(int hDC,
			int nIndex);


		[DllImport("opengl32.dll", EntryPoint = "wglUseFontOutlinesA")]
		static extern int wglUseFontOutlines(int hdc, 
			int dwFirst, 
			int dwCount, 
			int dwListBase,
			float fDeviation, 
			float fExtrusion,
			int iFormat, 
			[Out] GLYPHMETRICSFLOAT[] gmf);

		private Tao.Platform.Windows.SimpleOpenGlControl oglCtl;
		private System.ComponentModel.Container components = null;

		public View3d()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			oglCtl.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.oglCtl_MouseWheel);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					oglCtl.DestroyContexts();
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(View3d));
			this.oglCtl = new Tao.Platform.Windows.SimpleOpenGlControl();
			this.SuspendLayout();
			// 
			// oglCtl
			// 
			this.oglCtl.AccessibleDescription = resources.GetString("oglCtl.AccessibleDescription");
			this.oglCtl.AccessibleName = resources.GetString("oglCtl.AccessibleName");
			this.oglCtl.AccumBits = ((System.Byte)(0));
			this.oglCtl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("oglCtl.Anchor")));
			this.oglCtl.AutoCheckErrors = false;
			this.oglCtl.AutoFinish = false;
			this.oglCtl.AutoMakeCurrent = true;
			this.oglCtl.AutoScroll = ((bool)(resources.GetObject("oglCtl.AutoScroll")));
			this.oglCtl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("oglCtl.AutoScrollMargin")));
			this.oglCtl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("oglCtl.AutoScrollMinSize")));
			this.oglCtl.AutoSwapBuffers = false;
			this.oglCtl.BackColor = System.Drawing.Color.Black;
			this.oglCtl.ColorBits = ((System.Byte)(32));
			this.oglCtl.DepthBits = ((System.Byte)(16));
			this.oglCtl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("oglCtl.Dock")));
			this.oglCtl.Enabled = ((bool)(resources.GetObject("oglCtl.Enabled")));
			this.oglCtl.Font = ((System.Drawing.Font)(resources.GetObject("oglCtl.Font")));
			this.oglCtl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("oglCtl.ImeMode")));
			this.oglCtl.Location = ((System.Drawing.Point)(resources.GetObject("oglCtl.Location")));
			this.oglCtl.Name = "oglCtl";
			this.oglCtl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("oglCtl.RightToLeft")));
			this.oglCtl.Size = ((System.Drawing.Size)(resources.GetObject("oglCtl.Size")));
			this.oglCtl.StencilBits = ((System.Byte)(0));
			this.oglCtl.TabIndex = ((int)(resources.GetObject("oglCtl.TabIndex")));
			this.oglCtl.Visible = ((bool)(resources.GetObject("oglCtl.Visible")));
			this.oglCtl.Resize += new System.EventHandler(this.oglCtl_Resize);
			this.oglCtl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.oglCtl_MouseUp);
			this.oglCtl.Paint += new System.Windows.Forms.PaintEventHandler(this.oglCtl_Paint);
			this.oglCtl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.oglCtl_MouseMove);
			this.oglCtl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.oglCtl_MouseDown);
			// 
			// View3d
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.oglCtl);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "View3d";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.View3d_Closing);
			this.Load += new System.EventHandler(this.View3d_Load);
			this.Move += new System.EventHandler(this.View3d_Move);
			this.Closed += new System.EventHandler(this.View3d_Closed);
			this.Activated += new System.EventHandler(this.View3d_Activated);
			this.ResumeLayout(false);

		}
		#endregion

		public void Initialize()
		{
			this.Text = this.Text + " : " + this.viewNumber.ToString();
			
			// Now that we are here, we can initialize the color table manager.
			
			MBR mbr                   = LidarMBR();
			QuaneRex.Histogram elevation = ElevationHistogram();
			QuaneRex.Histogram intensity = IntensityHistogram();
			
			// Automatic depth clipping activated?
			
			if(vsd.bElevAutoClip)
			{
				// -- Use histogram percentages for low and high Z (based on class).

				ecm.Initialize(elevation.LowerPercentClip(vsd.lowerElevPercentClip),
					elevation.UpperPercentClip(vsd.upperElevPercentClip),
					eGradationMethod.Hue == vsd.elevColorGradationMethod,
					vsd.hueDegressPerInterval, vsd.bUseColorElevationIntervals, vsd.zColorInterval);
			}
			else
			{
				// No, set to values chosen by user (defaults are lowZ and highZ).
				
				ecm.Initialize(vsd.lowZ, vsd.highZ,
					eGradationMethod.Hue == vsd.elevColorGradationMethod,
					vsd.hueDegressPerInterval, vsd.bUseColorElevationIntervals, vsd.zColorInterval);
			}
			
			//
			// -- Use histogram percentages for intensity lower and upper bounds.
			//
			
			icm.Initialize(intensity.LowerPercentClip(vsd.lowerIntensityPercentClip),
				intensity.UpperPercentClip(vsd.upperIntensityPercentClip));

			vsd.classColorMap  = vsd.CreateDefaultColorMap(ClassHistogram(),  256);
			vsd.OverrideClassColorMapWithTerraScanDefaults();
			vsd.returnColorMap = vsd.CreateDefaultColorMap(ReturnHistogram(), 0);
			vsd.sourceIDColorMap = vsd.CreateDefaultSourceIDColorMap(SourceIDHistogram(), 0);
			
			//
			// -- Default the center to be the middle of the MBR.
			
			vsd.center = mbr.center;
		}

		///////////////////////////////////////////////////////////////////////////////////
		// Drawing.
		///////////////////////////////////////////////////////////////////////////////////
		private void oglCtl_Paint(object sender, System.Windows.Forms.PaintEventArgs e) 
		{
			try
			{
				PointVue pointVueParent = (PointVue) MdiParent;

				if(bDrawFromData ||
					e.ClipRectangle == oglCtl.ClientRectangle ||
					bsDepth[oglCtl.Width / 2 + oglCtl.Width * oglCtl.Height / 2] == 0)
				{
					// Remember whether some external modal dialog is active.
					System.Windows.Forms.Form modalForm = pointVueParent.modalForm;

					// Recompute the transforms for this view.
					ComputeViewTransform();
				
					// We need to redraw the whole window area so do it.
					DrawScene();
				
					// We are done if no external modal dialog is active.
					if(null == modalForm)
					{
						// Reset our request to draw from data.
						bDrawFromData = false;
					}
				}
				else
				{
					// This restores drawing fast by using backing store.
					
					RestoreFromBackingStore(e);
				}
			}
			catch(System.Exception except)
			{
				StatusBarPanel().Text = except.Message;
			}
		}
		
		private float ComputeScaledWorldPerPixel()
		{
			FPoint3d pw0 = new FPoint3d(0);
			FPoint3d pw1 = new FPoint3d(0);
			
			// Choose a couple of window depth points in the middle of the view
			// and unproject the points to find the point separation.
			
			UnprojectToFPoint3d(oglCtl.Width / 2 - AXIS_LENGTH,
				oglCtl.Height / 2,
				0.5,
				ref pw0);
			
			UnprojectToFPoint3d(oglCtl.Width / 2 + AXIS_LENGTH,
				oglCtl.Height / 2,
				0.5,
				ref pw1);
			
			// Compute the scaled world point delta distance.
			
			double dx = pw1.x - pw0.x;
			double dy = pw1.y - pw0.y;
			double dz = pw1.z - pw0.z;
			
			// Return the world delta distance per pixel with a constant scaling factor just so
			// we can some more reasonable smaller values (this has no effect on the drawing).
			
			return (float) ((Math.Sqrt(dx*dx + dy*dy + dz*dz)) / 256.0);
		}

		private PointVue PointVueForm()
		{
			return (PointVue) MdiParent;
		}
		
		private MBR LidarMBR()
		{
			return ((PointVue) MdiParent).mbr;
		}
		
		private ArrayList LidarPoints()
		{
			return ((PointVue) MdiParent).lidarPoints;
		}
		
		InteractiveViewMode ViewMode()
		{
			return ((PointVue) MdiParent).iViewMode;
		}
		
		private StatusBarPanel StatusBarPanel()
		{
			return ((PointVue) MdiParent).statusBarPanel1;
		}
		
		private Histogram ElevationHistogram()
		{
			return ((PointVue) MdiParent).elevHisto;
		}
		
		private Histogram IntensityHistogram()
		{
			return ((PointVue) MdiParent).intensityHisto;
		}
		
		private bool HaveRGB()
		{
			return ((PointVue) MdiParent).bRGBData;
		}
		
		private Histogram RGBHistogram()
		{
			return ((PointVue) MdiParent).rgbHisto;
		}

		private int[] ReturnHistogram()
		{
			return ((PointVue) MdiParent).returnHisto;
		}

		private int[] ClassHistogram()
		{
			return ((PointVue) MdiParent).classHisto;
		}

		private Hashtable SourceIDHistogram()
		{
			return ((PointVue) MdiParent).sourceIDHisto;
		}

		private ScaledWorldtoWorldXform ScaledWorldToWorldTransform()
		{
			return ((PointVue) MdiParent).swtow;
		}

		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolBar()
		{
			return (((PointVue) MdiParent).ultraTBMgr);
		}

		private int WheelPolarity()
		{
			return ((PointVue) MdiParent).optionsDlg.wheelPolarity;
		}
		
		private void ComputeViewTransform()
		{
			MBR mbr = LidarMBR();
			
			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glLoadIdentity();
			
			double focalDist = mbr.radius / Math.Tan((28.0 / 2) * (Math.PI / 180));
			vsd.zoomFactor = Math.Min(vsd.zoomFactor, 6.0);	// keeps the field of view (28 degrees times zoom) below 180
			double zoomFactor = vsd.zoomFactor; 
			
			Glu.gluPerspective(zoomFactor * 28,
				(double) oglCtl.Width / oglCtl.Height,
				focalDist - mbr.radius,
				focalDist + mbr.radius);
			
			Gl.glViewport(0, 0, oglCtl.Width, oglCtl.Height);
			
			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glLoadIdentity();
			
			Gl.glTranslated(0, 0, -focalDist);
			Gl.glRotated(vsd.thetaX, 1, 0, 0);
			Gl.glRotated(vsd.thetaZ, 0, 0, 1);
			Gl.glTranslatef(-vsd.center.x, -vsd.center.y, -vsd.center.z);
			Gl.glGetDoublev(Gl.GL_MODELVIEW_MATRIX, modelViewMatrix);
			Gl.glGetDoublev(Gl.GL_PROJECTION_MATRIX, projectionMatrix);
			viewPort[0] = 0; viewPort[1] = 0; 
			viewPort[2] = oglCtl.Width; viewPort[3] = oglCtl.Height;

			scaledWorldPerPixel = ComputeScaledWorldPerPixel();
		}
		
		// This is a workaround to a Wildcat lockup and a GForce signed color problem.
		private void WorkaroundWildcatLockup()
		{
			byte alpha256;

			ArrayList points = LidarPoints();
			if(points.Count > 1)
			{
				Gl.glBegin(Gl.GL_POINTS);

				LidarPoint p0 = (LidarPoint) points[0];
				Gl.glColor3fv(ColorFromPoint(p0, out alpha256));
				Gl.glVertex3fv(p0.v);

				LidarPoint p1 = (LidarPoint) points[1];
				Gl.glColor3fv(ColorFromPoint(p1, out alpha256));
				Gl.glVertex3fv(p1.v);

				Gl.glEnd();
				Gl.glFlush();
			}
		}

		// Is a mouse down currently being processed?
		private bool DynamicsMode()
		{
			return bLeftMouseIsDown || bMiddleMouseIsDown;
		}

		private void DrawScene()
		{
			if(DynamicsMode())
			{
				// Draw into the back buffer to optimize the response time.

				Gl.glDrawBuffer(Gl.GL_BACK);
			}
			else
			{
				// Draw into the front buffer if this could be a static draw.

				Gl.glDrawBuffer(Gl.GL_FRONT);
				PointVueForm().OnViewBackingStoreDraw(true, this);
			}
			
			Gl.glClearColor((float) vsd.bgcolor.R / 255, (float) vsd.bgcolor.G / 255, (float) vsd.bgcolor.B / 255, 1);
			
			if(vsd.bZbuffering) Gl.glDepthFunc(Gl.GL_LESS);
			else                Gl.glDepthFunc(Gl.GL_ALWAYS);
			
			WorkaroundWildcatLockup();
			Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);

			Gl.glPointSize((float) vsd.pointSize);
			
			// Let the colormap object know the latest values.
			
			QuaneRex.Histogram elevation = ElevationHistogram();
			
			if(vsd.bElevAutoClip)
			{
				ecm.Initialize(elevation.LowerPercentClip(vsd.lowerElevPercentClip),
					elevation.UpperPercentClip(vsd.upperElevPercentClip),
					eGradationMethod.Hue == vsd.elevColorGradationMethod,
					vsd.hueDegressPerInterval, vsd.bUseColorElevationIntervals, vsd.zColorInterval);
			}
			else
			{
				// No, set to values chosen by user (defaults are lowZ and highZ).
				
				ecm.Initialize(vsd.lowZ, vsd.highZ,
					eGradationMethod.Hue == vsd.elevColorGradationMethod,
					vsd.hueDegressPerInterval, vsd.bUseColorElevationIntervals, vsd.zColorInterval);
			}
			
			QuaneRex.Histogram intensity = IntensityHistogram();
			icm.Initialize(intensity.LowerPercentClip(vsd.lowerIntensityPercentClip),
				intensity.UpperPercentClip(vsd.upperIntensityPercentClip));
				
			if(HaveRGB())
			{
				QuaneRex.Histogram rgb = RGBHistogram();
				rgbcm.Initialize(rgb.LowerPercentClip(vsd.lowerIntensityPercentClip),
					rgb.UpperPercentClip(vsd.upperIntensityPercentClip));
			}
			
			DrawLidarPoints();
			DrawAxes();
			Gl.glFinish();

			if(DynamicsMode())
			{
				// Swap buffers for and update if and only if this is a dynamic draw.

				oglCtl.SwapBuffers();
			}
			else
			{
				// Save this area of the screen off into backing store.

				SaveToBackingStore();
				PointVueForm().OnViewBackingStoreDraw(false, this);
			}
		}

		private void DrawLidarPoints()
		{
			Cursor cursor = Cursor;

			MBR mbr = LidarMBR();
			QuaneRex.Histogram elevation = ElevationHistogram();

			float centerZ = (float) ((elevation.LowerPercentClip(vsd.lowerElevPercentClip) +
				elevation.UpperPercentClip(vsd.upperElevPercentClip)) / 2.0);

			zExagOffset = centerZ - centerZ * vsd.zExaggeration;
			
			ArrayList points = LidarPoints();
			
			int iNumToDraw;
			
			if(DynamicsMode())
			{
				iNumToDraw = points.Count / vsd.maxPointsPerDynamicUpdate;
			}
			else
			{
				Cursor = Cursors.WaitCursor;
				iNumToDraw = points.Count / vsd.maxPointsPerUpdate;
			}

			Gl.glBegin(Gl.GL_POINTS);

			byte alpha256;
			if(iNumToDraw > 1)
			{
				int i = 0;
				while(i < points.Count)
				{
					LidarPoint point = (LidarPoint) points[i];

					Gl.glColor3fv(ColorFromPoint(point, out alpha256));
					if(alpha256 > 0)
					{
						if(vsd.zExaggeration == 1) Gl.glVertex3fv(point.v);
						else
							Gl.glVertex3f((float) point.v[0], (float) point.v[1], (float) (point.v[2] * vsd.zExaggeration + zExagOffset));
					}

					i += iNumToDraw;
				}
			}
			else
			{
				foreach(LidarPoint point in points)
				{
					float[] c = ColorFromPoint(point, out alpha256);
					Gl.glColor3fv(c);
					if(alpha256 > 0)
					{
						if(vsd.zExaggeration == 1) Gl.glVertex3fv(point.v);
						else
							Gl.glVertex3f((float) point.v[0], (float) point.v[1], (float) (point.v[2] * vsd.zExaggeration + zExagOffset));
					}
				}
			}

			Gl.glEnd();
			Cursor = cursor;
		}

		private void DrawAxes()
		{
			float [] rgba = RGBAFromColor(vsd.axesColor);

			if(rgba[3] > 0 && vsd.bAxesOn)
			{
				float len = AXIS_LENGTH * scaledWorldPerPixel;			// 128 pixels on left and right.
				float xtra = len + 16 * scaledWorldPerPixel;			// Number of pixels for the label offset.
				FPoint3d c = vsd.center;								// Center of world view.
				
				Gl.glDepthFunc(Gl.GL_ALWAYS);

				Gl.glLineWidth(3);
				Gl.glColor4fv(rgba);
				Gl.glBegin(Gl.GL_LINES);
				
					Gl.glVertex3f(c.x + len, c.y, c.z);	Gl.glVertex3f(c.x - len, c.y, c.z);
					Gl.glVertex3f(c.x, c.y + len, c.z);	Gl.glVertex3f(c.x, c.y - len, c.z);
					Gl.glVertex3f(c.x, c.y, c.z + len);	Gl.glVertex3f(c.x, c.y, c.z - len);
				
				Gl.glEnd();

				Gl.glPushAttrib(Gl.GL_LIST_BIT);

				Gl.glListBase(fontBase);
				Gl.glRasterPos3f(c.x + xtra, c.y, c.z);	  Gl.glCallLists(2, Gl.GL_UNSIGNED_BYTE, "+x");
				Gl.glRasterPos3f(c.x - xtra, c.y, c.z);	  Gl.glCallLists(2, Gl.GL_UNSIGNED_BYTE, "-x");
				Gl.glRasterPos3f(c.x, c.y + xtra, c.z);	  Gl.glCallLists(2, Gl.GL_UNSIGNED_BYTE, "+y");
				Gl.glRasterPos3f(c.x, c.y - xtra, c.z);	  Gl.glCallLists(2, Gl.GL_UNSIGNED_BYTE, "-y");
				Gl.glRasterPos3f(c.x, c.y, c.z + xtra);   Gl.glCallLists(2, Gl.GL_UNSIGNED_BYTE, "+z");
				Gl.glRasterPos3f(c.x, c.y, c.z - xtra);   Gl.glCallLists(2, Gl.GL_UNSIGNED_BYTE, "-z");
				
				Gl.glPopAttrib();
				
				if(vsd.bZbuffering) Gl.glDepthFunc(Gl.GL_LESS);
			}
		}

		private float[] ColorFromPoint(LidarPoint p, out byte alpha256)
		{
			switch(vsd.colorBy)
			{
				case eColorBy.Intensity:
					alpha256 = 255;
					return icm.RGBFromIntensity(p.intensity);
				case eColorBy.Depth:
					alpha256 = 255;
					return ecm.RGBFromElevationAndSat(p.v[2], (float) vsd.saturation);
				case eColorBy.Classification:
					return RGBFromColorMap(vsd.classColorMap, p.bClass, out alpha256);
				case eColorBy.Return:
					return RGBFromColorMap(vsd.returnColorMap, p.bReturn, out alpha256);
				case eColorBy.SourceID:
					return RGBFromColorMap(vsd.sourceIDColorMap, Convert.ToInt32(p.sourceID), out alpha256);
				case eColorBy.ClassAndIntensity:

					return RGBFromColorMap(vsd.classColorMap, p.bClass, icm.IndexFromIntensity(p.intensity), out alpha256);
				case eColorBy.DepthAndIntensity:
					alpha256 = 255;
					return icm.RGBFromHueSatAndIntensity(ecm.HueFromElevation(p.v[2]), (float) vsd.saturation, p.intensity);
				case eColorBy.SourceIDandIntensity:
					return RGBFromColorMap(vsd.sourceIDColorMap, Convert.ToInt32(p.sourceID), icm.IndexFromIntensity(p.intensity), out alpha256);

				case eColorBy.ReturnAndIntensity:
					return RGBFromColorMap(vsd.returnColorMap, p.bReturn, icm.IndexFromIntensity(p.intensity), out alpha256);
				case eColorBy.RGB:
					alpha256 = 255;
					return rgbcm.ScaledRGBFromRGB(p.rgb);
				default:
					alpha256 = 255;
					return ecm.RGBFromElevation(p.v[2]);
			}
		}

		private static float[] RGBFromColor(Color color)
		{
			float[] alpha256 = new float[3];
			
			alpha256[0] = (float) color.R / 255;
			alpha256[1] = (float) color.G / 255;
			alpha256[2] = (float) color.B / 255;
			
			return alpha256;
		}

		private static void FixUpColorMapAfterException(Hashtable colorMap, int colorIndex)
		{
			// If an invalid color index was encountered, then we create a bogus map entry
			// so next time this colorIndex is accessed we don't get another exception.

			if(!colorMap.ContainsKey(colorIndex))
			{
				ModulatableColor modulatableColor = new ModulatableColor(Color.White, 256, 0);
				colorMap.Add(colorIndex,  modulatableColor);
			}
		}
				
		private static float[] RGBFromColorMap(Hashtable colorMap, int colorIndex, int intensityIndex)
		{
			try
			{
				ModulatableColor modulatableColor = (ModulatableColor) colorMap[colorIndex];
				return modulatableColor.RGBFromIntensityIndex(intensityIndex);
			}
			catch(Exception)
			{
				FixUpColorMapAfterException(colorMap, colorIndex);
				return new float[] {1, 1, 1};
			}
		}
		
		private static float[] RGBFromColorMap(Hashtable colorMap, int colorIndex)
		{
			try
			{
				ModulatableColor modulatableColor = (ModulatableColor) colorMap[colorIndex];
				return RGBFromColor(modulatableColor.baseColor);
			}
			catch(Exception)
			{
				FixUpColorMapAfterException(colorMap, colorIndex);
				return new float[] {1, 1, 1};
			}
		}
		
		private static float[] RGBFromColorMap(Hashtable colorMap, int colorIndex, int intensityIndex, out byte alpha)
		{
			try
			{
				ModulatableColor modulatableColor = (ModulatableColor) colorMap[colorIndex];
				
				if(0 == modulatableColor.priority)
				{
					alpha = 0;
				}
				else
				{
					alpha = modulatableColor.baseColor.A;
				}
				
				return modulatableColor.RGBFromIntensityIndex(intensityIndex);
			}
			catch(Exception)
			{
				FixUpColorMapAfterException(colorMap, colorIndex);
				
				alpha = 255;
				return new float[] {1, 1, 1};
			}
		}
		
		private static float[] RGBFromColorMap(Hashtable colorMap, int colorIndex, out byte alpha)
		{
			try
			{
				ModulatableColor modulatableColor = (ModulatableColor) colorMap[colorIndex];
				
				Color color = modulatableColor.baseColor;
				
				if(0 == modulatableColor.priority)
				{
					alpha = 0;
				}
				else
				{
					alpha = color.A;
				}
								
				return RGBFromColor(color);
			}
			catch(Exception)
			{
				FixUpColorMapAfterException(colorMap, colorIndex);
				
				alpha = 255;
				return new float[] {1, 1, 1};
			}
		}

		private static float[] RGBAFromColor(Color color)
		{
			float[] alpha256 = new float[4];
			
			alpha256[0] = (float) color.R / 255;
			alpha256[1] = (float) color.G / 255;
			alpha256[2] = (float) color.B / 255;
			alpha256[3] = (float) color.A / 255;
			
			return alpha256;
		}

		private void UndrawZoomBox()
		{
			if(zoomBoxDrawn)
			{
				Gl.glRectiv(zoomBox1, zoomBox2);
				zoomBoxDrawn = false;
			}
		}

		private void DrawZoomBox(MouseEventArgs e)
		{
			zoomBox1[0] = mouseAnchor.X;
			zoomBox1[1] = oglCtl.Height-mouseAnchor.Y;
			zoomBox2[0] = e.X;
			zoomBox2[1] = oglCtl.Height-e.Y;
			
			Gl.glRectiv(zoomBox1, zoomBox2);
			zoomBoxDrawn = true;
		}
		
		private void ZoomBoxPreDraw()
		{
			SetWindowDitMode();
			Gl.glDrawBuffer(Gl.GL_FRONT);	// a repaint while the button is down (Mono repaints an MDI child on each click) leaves GL_BACK
			
			Gl.glEnable(Gl.GL_COLOR_LOGIC_OP);
				
			Gl.glLogicOp(Gl.GL_XOR);
			Gl.glColor3f(1,0,0);
			Gl.glLineWidth(2);

			Gl.glPolygonMode(Gl.GL_FRONT_AND_BACK, Gl.GL_LINE);
			Gl.glDepthFunc(Gl.GL_ALWAYS);
		}
		
		private void ZoomBoxPostDraw()
		{
			Gl.glDisable(Gl.GL_COLOR_LOGIC_OP);

			UnsetWindowDitMode();

			Gl.glFlush();

			if(vsd.bZbuffering) Gl.glDepthFunc(Gl.GL_LESS);
		}
		
		private void ZeroZoomBox()
		{
			System.Array.Clear(zoomBox1, 0, zoomBox1.Length);
			System.Array.Clear(zoomBox2, 0, zoomBox2.Length);
		}
		
		private void oglCtl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(MouseButtons.Left == e.Button || MouseButtons.Middle == e.Button)
			{
				if(MouseButtons.Left == e.Button)
				{
					bLeftMouseIsDown = true;
				}
				
				if(MouseButtons.Middle == e.Button)
				{
					Cursor = PointVueForm().CursorFromViewMode(InteractiveViewMode.Pan);
					bMiddleMouseIsDown = true;
				}
				
				prevThetaZ   = vsd.thetaZ;
				prevThetaX   = vsd.thetaX;
				prevCenter = vsd.center;
				
				mouseAnchor.X = e.X;
				mouseAnchor.Y = e.Y;
				
				ZeroZoomBox();
			}
		}
		
		private void PanView(MouseEventArgs e)
		{
			// Unproject the old and new positions.

			double wx0, wy0, wz0;
			Glu.gluUnProject(mouseAnchor.X, oglCtl.Height-mouseAnchor.Y, 0.5, 
				modelViewMatrix, projectionMatrix, viewPort,
				out wx0, out wy0, out wz0);

			double wx1, wy1, wz1;
			Glu.gluUnProject(e.X, oglCtl.Height-e.Y, 0.5, 
				modelViewMatrix, projectionMatrix, viewPort,
				out wx1, out wy1, out wz1);

			// Adjust the absolute center position while bLeftMouseIsDown.

			vsd.center.x -= (float) (wx1 - wx0);
			vsd.center.y -= (float) (wy1 - wy0);
			vsd.center.z -= (float) (wz1 - wz0);

			// Make the new point the mouse anchor.
			
			mouseAnchor.X = e.X;
			mouseAnchor.Y = e.Y;

			// Go do the redrawing.

			RenderScene();
		}

		private void oglCtl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(bLeftMouseIsDown)
			{
				switch(ViewMode())
				{
					case InteractiveViewMode.ZoomOut:
						break;
					case InteractiveViewMode.Rotate:
						// Adjust the (theta z, theta x) angle settings while bLeftMouseIsDown.
						vsd.thetaZ = prevThetaZ + (e.X - mouseAnchor.X) * 0.375;
						if(vsd.thetaZ >= 360) vsd.thetaZ -= 360;
						
						vsd.thetaX = prevThetaX + (e.Y - mouseAnchor.Y) * 0.375;
						if(vsd.thetaX >= 360) vsd.thetaX -= 360;

						RenderScene();			// All the world changes.
						break;
					case InteractiveViewMode.Pan:
						PanView(e);
						break;
					case InteractiveViewMode.ZoomIn:
						ZoomBoxPreDraw();
						UndrawZoomBox();
						DrawZoomBox(e);
						ZoomBoxPostDraw();
						
						break;
				}
			}
			else if(bMiddleMouseIsDown)
			{
				PanView(e);
			}
			else if(InteractiveViewMode.Info == ViewMode())
			{
				float [] zWin = new float[1];
				
				Gl.glReadPixels(e.X, oglCtl.Height-e.Y, 1, 1, Gl.GL_DEPTH_COMPONENT, Gl.GL_FLOAT, zWin);
				
				if(Math.Abs(zWin[0] - NON_DEPTH) < 0.00001)
				{
					StatusBarPanel().Text = "";
					return;
				}
				
				FPoint3d worldPoint = new FPoint3d(0);
				TransformWindowToRealWorld(e.X, e.Y, zWin[0], ref worldPoint);
				StatusBarPanel().Text = 
					"X: " + worldPoint.x.ToString("#.#######") +
					" Y: " + worldPoint.y.ToString("#.#######") +
					" Z: " + worldPoint.z.ToString("#.#######");
			}
		}
		
		private void TransformWindowToRealWorld(int x, int y, float zWin, ref FPoint3d worldPoint)
		{
			FPoint3d scaledWorldPoint = new FPoint3d(0);
			UnprojectToFPoint3d(x, y, (double) zWin, ref scaledWorldPoint);
			float[] ret = ScaledWorldToWorldTransform().TransformScaledWorldToWorld(scaledWorldPoint.x, scaledWorldPoint.y, scaledWorldPoint.z);
			worldPoint.x = ret[0];
			worldPoint.y = ret[1];
			
			// Worldpoint = scaled world point + lower Z - zExagOffset =>
			
			worldPoint.z = (ret[2] - zExagOffset) / vsd.zExaggeration;
		}

		private void UnprojectToFPoint3d(double wx, double wy, double wz, ref FPoint3d objPnt)
		{
			// Call the Glu unproject method for the detailed processing and return the result.

			double x, y, z;
			Glu.gluUnProject(wx, oglCtl.Height-wy, wz, 
				modelViewMatrix, projectionMatrix, viewPort,
				out x, out y, out z);
			
			objPnt.x = (float) x;
			objPnt.y = (float) y;
			objPnt.z = (float) z;
		}		

		private void Unproject2DToFPoint3d(double wx, double wy, double wz, ref FPoint3d objPnt)
		{
			// Call the Glu unproject method for the detailed processing and return the result.

			double x, y, z;
			Glu.gluUnProject(wx, oglCtl.Height-wy, wz, 
				modelViewMatrix, projectionMatrix, viewPort,
				out x, out y, out z);

			objPnt.x = (float) x;
			objPnt.y = (float) y;
		}
		
		private float GetAverageWinZNearWindowPoint(int wx, int wy)
		{
			// Save the old pack row length so it can be restored afterwards.

			int packRowLength;
			Gl.glGetIntegerv(Gl.GL_PACK_ROW_LENGTH, out packRowLength);

			// Get the smaller of the width and height divided by 2 to avoid looking past the edge.

			int maxDist = (oglCtl.Width < oglCtl.Height) ? oglCtl.Width / 2 : oglCtl.Height / 2;
            int pixCount = 0;

			// Loop over larger 4x4 patches centered at the window point until the maximum distance is reached.

			int patch = 4;
			float sum;
			do
			{
				// Init the sum of the depth values in the patch.

				sum = 0;

				// Read a patch from the depth buffer.

				float [] zWinPatch = new float[patch * patch];
				Gl.glPixelStorei(Gl.GL_PACK_ROW_LENGTH, patch);
				Gl.glReadPixels(wx-patch/2, oglCtl.Height-(wy+patch/2), 
								patch, patch, 
								Gl.GL_DEPTH_COMPONENT, Gl.GL_FLOAT, zWinPatch);

				// Sum the depth values of all the real points we can find into a average depth value.

				foreach(float rawz in zWinPatch)
				{
					float zWin = (float) rawz;
					if(Math.Abs(zWin - NON_DEPTH) > 0.00001 && zWin != 0) 
					{
						sum += zWin;
						pixCount++;
					}
				}

				// Grow the patch for the next loop.

				patch *= 2;
			}
			// Exit as soon as we cover the maximum distance.

			while(pixCount == 0 && patch <= maxDist);
			
			Gl.glPixelStorei(Gl.GL_PACK_ROW_LENGTH, packRowLength);

			return (pixCount > 0) ? sum / pixCount : 0.5f;
		}

		private void oglCtl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Blow out of this one if it is not the left mouse button and it is not down.

			if(MouseButtons.Left == e.Button && bLeftMouseIsDown)
			{
				switch(ViewMode())
				{
					case InteractiveViewMode.ZoomOut:
						Unproject2DToFPoint3d(e.X, e.Y, GetAverageWinZNearWindowPoint(e.X, e.Y), ref vsd.center);
						// Adjust the view magnifying the new center by the doubling factor.
						vsd.zoomFactor *= 2;
						break;

					case InteractiveViewMode.ZoomIn:
						ZoomBoxPreDraw();
						UndrawZoomBox();
						ZoomBoxPostDraw();
						int w = Math.Abs(zoomBox2[0] - zoomBox1[0]);	// Width safe from overflow.
						int h = Math.Abs(zoomBox2[1] - zoomBox1[1]);	// Height safe from overflow.
						int area = w * h;
						if(area < 16)
						{
							// Too small a box or a mouse click. Treat as a point zoom in.
							
							Unproject2DToFPoint3d(e.X, e.Y, GetAverageWinZNearWindowPoint(e.X, e.Y), ref vsd.center);
							// Zoom in 2 times.
							vsd.zoomFactor *= 0.5;
						}
						else
						{
							// Zoom via box.
							
							double wFrac = (double) w / (double) oglCtl.Width;		// Fractional width of the window.
							double hFrac = (double) h / (double) oglCtl.Height;		// Fractional height of the window.
							// Take the larger of the two and multiply the zoomFactor by it.
							double fFrac = (wFrac > hFrac) ? wFrac : hFrac;
							vsd.zoomFactor *= fFrac;
							// Set the new center as the entire window average to avoid fails at boundaries.
							int centerX = (zoomBox2[0] + zoomBox1[0]) / 2;
							int centerY = oglCtl.Height - (zoomBox2[1] + zoomBox1[1]) / 2;
							Unproject2DToFPoint3d(centerX, centerY, GetAverageWinZNearWindowPoint(centerX, centerY), ref vsd.center);
						}
						
						break;

					case InteractiveViewMode.Info:
						break;
				}

				bLeftMouseIsDown = false;

				// Update the view if and only if needed.

				if(InteractiveViewMode.Info != ViewMode())
				{
					RenderScene();
				}
			}
			
			if(MouseButtons.Middle == e.Button && bMiddleMouseIsDown)
			{
				bMiddleMouseIsDown = false;
				
				Cursor = PointVueForm().CursorFromViewMode(ViewMode());
				
				RenderScene();
			}
		}
		
		private void BuildOutlineFont()
		{
			// Serious fonting effort.

			GLYPHMETRICSFLOAT[] agmf;
			agmf = new GLYPHMETRICSFLOAT[256];

			IntPtr dc = Wgl.wglGetCurrentDC();

			// Create GL display lists for the Times New Roman font.
			fontBase = Gl.glGenLists(256);
			System.Drawing.Font font = new System.Drawing.Font("Times New Roman", 12);
			SelectObject(dc, font.ToHfont());

			wglUseFontOutlines((int) dc, 0, 255, fontBase, 0.0f, 0.2f, Wgl.WGL_FONT_POLYGONS, agmf);
		}

		private void BuildBitmapFont()
		{
			IntPtr dc = Wgl.wglGetCurrentDC();

			// Create GL display lists for the Times New Roman font.
			fontBase = Gl.glGenLists(256);
			System.Drawing.Font font = new System.Drawing.Font("Times New Roman", 12);
			SelectObject(dc, font.ToHfont());
			
			Wgl.wglUseFontBitmaps(dc, 0, 255, fontBase);
		}

		private void CreateBackingStore()
		{
			bsRGBA  = new byte[oglCtl.Width * oglCtl.Height * 4];
			bsDepth = new float[oglCtl.Width * oglCtl.Height];
		}
		
		private void SaveToBackingStore()
		{
			Gl.glPixelStorei(Gl.GL_UNPACK_ROW_LENGTH,   oglCtl.Width);
			Gl.glPixelStorei(Gl.GL_PACK_ROW_LENGTH,     oglCtl.Width);

			Gl.glReadPixels(0, 0, oglCtl.Width, oglCtl.Height, Gl.GL_RGBA, Gl.GL_UNSIGNED_BYTE, bsRGBA);
			Gl.glReadPixels(0, 0, oglCtl.Width, oglCtl.Height, Gl.GL_DEPTH_COMPONENT, Gl.GL_FLOAT, bsDepth);
			
			bsWidth  = oglCtl.Width;
			bsHeight = oglCtl.Height;
		}
		
		private void SetWindowDitMode()
		{
			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			Glu.gluOrtho2D(0, oglCtl.Width, 0, oglCtl.Height);
            
			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glPushMatrix();
			Gl.glLoadIdentity();
			Gl.glTranslatef((float) 0.375, (float) 0.375, 0);
		}
		
		private void UnsetWindowDitMode()
		{
			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glPopMatrix();
			
			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glPopMatrix();
		}
		
		private void RestoreFromBackingStore(PaintEventArgs e)
		{
			SetWindowDitMode();
			Gl.glDepthFunc(Gl.GL_ALWAYS);
			
			Gl.glRasterPos2i(e.ClipRectangle.Left, oglCtl.Height - e.ClipRectangle.Bottom);

			Gl.glPixelStorei(Gl.GL_UNPACK_SKIP_PIXELS,  e.ClipRectangle.Left);
			Gl.glPixelStorei(Gl.GL_UNPACK_SKIP_ROWS,    oglCtl.Height - e.ClipRectangle.Bottom);
			
			Gl.glColorMask(0,0,0, 0);
			Gl.glDrawPixels(e.ClipRectangle.Width, e.ClipRectangle.Height, Gl.GL_DEPTH_COMPONENT, Gl.GL_FLOAT, bsDepth);
			
			Gl.glColorMask(1,1,1, 1);
			Gl.glDepthMask(0);
			Gl.glDrawPixels(e.ClipRectangle.Width, e.ClipRectangle.Height, Gl.GL_RGBA,  Gl.GL_UNSIGNED_BYTE, bsRGBA);
			Gl.glDepthMask(1);
			
			if(vsd.bZbuffering) Gl.glDepthFunc(Gl.GL_LESS);
			
			UnsetWindowDitMode();
			Gl.glFinish();
		}
		public void RenderScene()
		{
			//Handle sorting if vsd.colorBy had special properties
			//Return color map, classification color map, point class, source ID, and point return
			PointVue pointVueForm = (PointVue) MdiParent;
			switch (vsd.colorBy)
			{
				case eColorBy.Classification:
				case eColorBy.ClassAndIntensity:
					//Only check this if we are not doing z-buffering since that means that it must keep 
					//everything else hidden behind whatever.
					if (!vsd.bZbuffering)
					{
						if ((pointVueForm.sortedBy != PointVue.eSortedBy.ClassificationPriority) ||
							(this.Text != pointVueForm.sortedForView) ||
							(false == pointVueForm.ClassPrioritySorted))
						{
							pointVueForm.SortBy(vsd, this.Text);
						}
					}
					break;
				case eColorBy.SourceID:
				case eColorBy.SourceIDandIntensity:
					//Only check this if we are not doing z-buffering since that means that it must keep 
					//everything else hidden behind whatever.
					if (!vsd.bZbuffering)
					{
						if ((pointVueForm.sortedBy != PointVue.eSortedBy.SourceIDPriority) ||
							(this.Text != pointVueForm.sortedForView) ||
							(false == pointVueForm.SourceIDPrioritySorted))
						{
							pointVueForm.SortBy(vsd, this.Text);
						}
					}
					break;
			}
			bDrawFromData = true;
			oglCtl.Invalidate();
			System.Windows.Forms.Application.DoEvents();
		}
		[DllImport("user32.dll")]
		public static extern short GetAsyncKeyState(int nVirtKey);
		public const int VREFRESH = 116;
		public const int VK_CONTROL = 0x11; //17
		public const int VK_SHIFT = 0x10; //16

		public static bool ShiftKeyIsDown()
		{
			const int KEY_PRESSED = 32768;
			return (GetAsyncKeyState(VK_SHIFT) & KEY_PRESSED) == KEY_PRESSED;
		}

		public bool HasCovers()
		{
			bool bHasCovers = false;
			EnumWindowsItem thisWindow = new EnumWindowsItem(this.Handle);
						
			//Check the windows above this one in the z-order (3 is GW_HWNDPREV).
			EnumWindowsItem windowNext = thisWindow.GetWindow(3);
			while ((windowNext != null) && !bHasCovers)
			{
				if (windowNext.Visible)
				{
					if (windowNext.Rect.IntersectsWith(this.DesktopBounds))
					{
						bHasCovers = true;
					}
				}
				windowNext = windowNext.GetWindow(3);
			}
			
			//Check from the ancestor
			windowNext = thisWindow.GetAncestor(EnumWindowsItem.GA_PARENT);
			while(windowNext != null && !bHasCovers)
			{
				windowNext = windowNext.GetAncestor(EnumWindowsItem.GA_PARENT);
				if (windowNext != null)
				{
					EnumWindowsItem windowCheck = windowNext.GetWindow(3);
					while ((windowCheck != null) && !bHasCovers)
					{
						if (windowCheck.Visible)
						{
							if (windowCheck.Rect.IntersectsWith(this.DesktopBounds))
							{
								bHasCovers = true;
							}
						}
						windowCheck = windowCheck.GetWindow(3);
					}
				}
			}
			
			return bHasCovers;
		}

		private void oglCtl_Resize(object sender, System.EventArgs e)
		{
			CreateBackingStore();
		}

		private void oglCtl_MouseWheel(object sender, MouseEventArgs e)
		{
			if(View3d.ShiftKeyIsDown())
			{
				vsd.zExaggeration += WheelPolarity() * e.Delta * 0.001f;
				StatusBarPanel().Text = Strings.GetString("Z exaggeration: ") + vsd.zExaggeration.ToString();
				RenderScene();
			}
			else
			{
				float dz = WheelPolarity() * e.Delta * 0.002f;
								
				if(dz > 1) dz = 1;
				else
					if(dz < -0.5) dz = (float) -0.5;
					
				vsd.zoomFactor *= (1.0 + dz);
				RenderScene();
			}
		}

		private void View3d_Move(object sender, System.EventArgs e)
		{
			bDrawFromData = true;
		}
		
		private void View3d_Activated(object sender, System.EventArgs e)
		{
			StatusBarPanel().Text = "";

			Infragistics.Win.UltraWinToolbars.StateButtonTool tButton = 
				(Infragistics.Win.UltraWinToolbars.StateButtonTool) ToolBar().Tools["View AxesToggle"];
			tButton.Checked = vsd.bAxesOn;

			tButton = (Infragistics.Win.UltraWinToolbars.StateButtonTool) ToolBar().Tools["Apply Intensity"];
			tButton.Checked = vsd.IntensityApplied();
			
			//Make sure that the color legend is properly displaying the data for this view.
			PointVueForm().SyncColorElevationLegendWithViewSettings(vsd);
		}

		private void View3d_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Save the window state property of the active view.
			if(this == MdiParent.ActiveMdiChild)
			{
				aurs.SetRegistryValue(STARTUP_VIEW3D_STATE, (int) this.WindowState);
			}
		}

		private void View3d_Load(object sender, System.EventArgs e)
		{
			oglCtl.InitializeContexts();

			BuildBitmapFont();

			Gl.glClearDepth(NON_DEPTH);
			Gl.glEnable(Gl.GL_DEPTH_TEST);
			if(vsd.bZbuffering) Gl.glDepthFunc(Gl.GL_LESS);
			else Gl.glDepthFunc(Gl.GL_ALWAYS);
			
			Gl.glReadBuffer(Gl.GL_FRONT);
			
			CreateBackingStore();

			// Recover the window state property
			if(MdiParent.MdiChildren.Length < 2)
			{
				this.WindowState = 
					(FormWindowState) aurs.GetRegistryValue(STARTUP_VIEW3D_STATE, DEFAULT_VIEW3D_STATE);
			}
		}

		private void View3d_Closed(object sender, System.EventArgs e)
		{
			PointVue pointVueForm = (PointVue) MdiParent;
			pointVueForm.OnMdiChildClose(this);
		}
	}
}
