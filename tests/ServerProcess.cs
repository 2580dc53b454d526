using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace CALTEVO.Tests
{
	/// <summary>
	/// Test helper: a program of the test's output folder (the repository server stand-in, GCRemote) started for tests,
	/// its output lines kept, killed at the end.
	/// </summary>
	public class ServerProcess : IDisposable
	{
		private Process m_process;
		private ArrayList m_lines = ArrayList.Synchronized(new ArrayList());

		public ServerProcess(string strProgram, string strArguments, string strWorkingFolder)
		{
			string strFolder = Path.GetDirectoryName(new Uri(typeof(ServerProcess).Assembly.CodeBase).LocalPath);
			ProcessStartInfo psi = new ProcessStartInfo(Path.Combine(strFolder, strProgram), strArguments);
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.WorkingDirectory = strWorkingFolder;
			m_process = Process.Start(psi);
			m_process.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e) { if (e.Data != null) m_lines.Add(e.Data); };
			m_process.BeginOutputReadLine();
		}

		/// <summary>
		/// Waits until a line of the program's output contains the text.
		/// </summary>
		public bool WaitForLine(string strText, int nMilliseconds)
		{
			for (DateTime end = DateTime.Now.AddMilliseconds(nMilliseconds); DateTime.Now < end; Thread.Sleep(50))
			{
				foreach (string strLine in m_lines.ToArray())
				{
					if (strLine.Contains(strText))
					{
						return true;
					}
				}
			}
			return false;
		}

		public void Dispose()
		{
			if (!m_process.HasExited)
			{
				m_process.Kill();
			}
			m_process.WaitForExit();
			m_process.Dispose();
		}
	}
}
