/*
 * Shows the service log in a list that starts from the log file and then grows with lines from a
 * named pipe. The constructor loads the file whose path is stored in the registry. It then starts
 * ReadPipe on a background task, which keeps reconnecting and hands each complete line to the UI
 * thread. Clearing truncates that file as well as the list, and saving writes the list to a file
 * the user picks. Dispose cancels the shared token, which stops the pipe loops and closes the
 * current pipe.
 */
using Microsoft.Win32;
using PropertyChanged;
using sec.service;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace sec.vm
{
    [AddINotifyPropertyChangedInterface]
    class LogVM : IDisposable
    {
        /// <summary>
        /// Lines from the pipe are added through the dispatcher, so after construction the
        /// collection changes only on the UI thread.
        /// </summary>
        public  ObservableCollection<string> Log { get; } = new ObservableCollection<string>();
        public  bool AutoScroll { get; set; } = true;
        private Task pipeReader;

        /// <summary>
        /// Shared by ReadPipe and Dispose; cancelling it stops reconnecting and closes the open
        /// pipe through the registered callback.
        /// </summary>
        readonly CancellationTokenSource canceller = new CancellationTokenSource();

        public LogVM()
        {
            // The file is read before the pipe task starts, so pipe lines follow the stored ones.
            LoadLog();
            pipeReader = Task.Run( ReadPipe, canceller.Token );

            // All three commands are enabled only while the list holds at least one line.
            ClearCmd = new Command(
                _ => ClearLog(),
                _ => Log.Count > 0
                );

            SaveCmd = new Command(
                _ => SaveLog(),
                _ => Log.Count > 0
                );

            ToggleAutoScrollCmd = new Command(
                _ => AutoScroll = !AutoScroll,
                _ => Log.Count > 0
                );
        }

        /// <summary>
        /// Returns the LogFile value under the product's key in LocalMachine, or null when the key
        /// or value is missing or is not a string.
        /// </summary>
        string GetLogPath()
        {
            string ReadPathFromView( RegistryView view )
            {
                using( var hk = RegistryKey.OpenBaseKey( RegistryHive.LocalMachine, view ) )
                {
                    using( var key = hk.OpenSubKey( "SOFTWARE\\TalnoRo\\SEC" ) )
                    {
                        return key?.GetValue( "LogFile" ) as string;
                    }
                }
            }

            if( Environment.Is64BitOperatingSystem )
            {
                // check the path for 64-bit architecture first, then for 32-bit
                return ReadPathFromView( RegistryView.Registry64 ) ?? ReadPathFromView( RegistryView.Registry32 );
            }
            else
            {
                return ReadPathFromView( RegistryView.Registry32 );
            }
        }

        public Command ClearCmd { get; }
        public Command SaveCmd { get; }
        public Command ToggleAutoScrollCmd { get; }

        private void SaveLog()
        {
            var dlg = new SaveFileDialog()
            {
                FileName = "SECLog",
                AddExtension = true,
                DefaultExt = ".txt",
                Filter = "TextFiles (.txt)|*.txt"
            };

            if( dlg.ShowDialog() != true )
                return;

            // An existing file at the chosen path is overwritten. A file that can't be written is
            // reported, and the log stays as it is.
            try
            {
                File.WriteAllLines( dlg.FileName, Log );
            }
            catch( Exception e ) when( e is IOException || e is UnauthorizedAccessException )
            {
                Alert.Notify( e.Message, MessageBoxImage.Error );
            }
        }

        private void ClearLog()
        {
            // The list is cleared first, so if truncation fails, the failure message is the only
            // line shown while the file keeps its content.
            Log.Clear();
            try
            {
                using( var stream = File.Open( GetLogPath(), FileMode.OpenOrCreate, FileAccess.ReadWrite ) )
                {
                    // Truncating keeps the file in place; OpenOrCreate makes an empty file when
                    // none exists.
                    stream.SetLength( 0 );
                }
            }
            catch
            {
                // Any failure ends here, including a null path when the registry has no entry.
                Log.Add( Properties.Resources.Log_ClearFailed );
            }
        }

        private void LoadLog()
        {
            // If the file can't be found or read, the list keeps whatever lines were read so far,
            // and no message is shown.
            try
            {
                // FileShare.ReadWrite lets the file be read while another process has it open for
                // writing.
                using( var stream = File.Open( GetLogPath(), FileMode.Open, FileAccess.Read, FileShare.ReadWrite ) )
                {
                    using( var sr = new StreamReader( stream ) )
                    {
                        string line;
                        while( ( line = sr.ReadLine() ) != null )
                        {
                            Log.Add( line );
                        }
                    }
                }
            }
            catch( Exception )
            {
            }
        }

        private async Task ReadPipe()
        {
            var token = canceller.Token;

            while( !token.IsCancellationRequested )
            {
                // A fresh client is made per attempt. A failed or timed-out 1000 ms connect is
                // disposed, and the loop retries at once. Dispose closes the pipe, which ends a
                // pending read.
                using( var pipe = new NamedPipeClientStream( ".", "SEC_PIPE_LOG", PipeDirection.InOut, PipeOptions.WriteThrough | PipeOptions.Asynchronous ) )
                using( token.Register( pipe.Dispose ) )
                {
                    try
                    {
                        await pipe.ConnectAsync( 1000, token );
                        pipe.ReadMode = PipeTransmissionMode.Byte;
                    }
                    catch( Exception )
                    {
                        continue;
                    }

                    // Text not yet ended by a newline stays in logs between reads; it belongs to
                    // this connection only and is dropped when the pipe is replaced.
                    string logs = "";
                    byte[] buffer = new byte[4096];
                    int offset = 0;

                    while( !token.IsCancellationRequested )
                    {
                        // Reading starts after any byte carried over from the previous read.
                        int read = await pipe.ReadAsync( buffer, offset, buffer.Length-offset );
                        // Zero bytes means the server closed the pipe; the outer loop then makes a
                        // new client.
                        if( read == 0 )
                            break;

                        int total = offset + read;
                        try
                        {
                            // The data is UTF-16, so only whole two-byte units are decoded: with
                            // offset 0 and 7 bytes read, total is 7, and 6 bytes are decoded as 3
                            // characters.
                            logs += System.Text.Encoding.Unicode.GetString( buffer, 0, total / 2 * 2 );
                        }
                        catch { }

                        // In that example offset becomes 1, and the seventh byte moves to
                        // buffer[0] to pair with the first byte of the next read.
                        offset = total % 2;
                        if( offset != 0 )
                        {
                            // copy last byte at the beginning of the array
                            buffer[0] = buffer[total-1];
                        }

                        while( !token.IsCancellationRequested )
                        {
                            int idx = logs.IndexOf( '\n' );
                            if( idx == -1 )
                                break;

                            // Trim also removes the carriage return of a CRLF line ending.
                            var line = logs.Substring( 0, idx ).Trim();
                            // Invoke waits for the UI thread, so lines are added one at a time and
                            // in order.
                            Application.Current.Dispatcher.Invoke( () =>
                            {
                                Log.Add( line );
                            } );

                            logs = logs.Substring( idx +1 );
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            // The pipe loops stop at their next cancellation check, or when the closed pipe ends
            // a pending read.
            canceller.Cancel();
        }
    }
}
