// Stand-in for WPF's System.Windows.Application, which Mono lacks: it runs the Windows Forms
// message loop, raising Startup from within it, until Shutdown(), which raises Exit.
using System.Reflection;

namespace System.Windows
{
    public class StartupEventArgs : EventArgs
    {
    }

    public class ExitEventArgs : EventArgs
    {
    }

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public static Assembly ResourceAssembly { get; set; } = Assembly.GetEntryAssembly();

        public event EventHandler<StartupEventArgs> Startup;

        public event EventHandler<ExitEventArgs> Exit;

        public void Run()
        {
            // As WPF does, Startup comes from within the running message loop.
            EventHandler startup = null;
            startup = (sender, e) =>
            {
                Forms.Application.Idle -= startup;
                Startup?.Invoke(this, new StartupEventArgs());
            };
            Forms.Application.Idle += startup;
            Forms.Application.Run();
        }

        public void Shutdown()
        {
            Exit?.Invoke(this, new ExitEventArgs());
            Forms.Application.Exit();
        }
    }
}
