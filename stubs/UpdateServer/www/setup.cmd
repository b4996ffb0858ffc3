@rem Stand-in for the program's installer, served by stubs/UpdateServer/run.sh for the update check.
@echo This stand-in installer installs nothing.
@pause
