/*
 * Stand-in for the kernel32.dll console calls ConsoleApp makes (AttachConsole, AllocConsole,
 * FreeConsole), which Mono lacks. The process already runs on the caller's terminal, so each
 * reports success. Mapped from kernel32.dll by the dllmap in App.config.
 */
int AttachConsole(int processId) { return 1; }
int AllocConsole(void) { return 1; }
int FreeConsole(void) { return 1; }
