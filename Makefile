# Build, tests and start of BriteTro under Mono (see README.md)
OUT = src/bin/Debug/net48
TESTS = tests/BriteTro.Tests/bin/Debug/net48
PACKAGES = $(shell dotnet nuget locals global-packages --list | sed -n 's/^global-packages: //p')
# Mono finds the dhnetsdk stand-in here
export LD_LIBRARY_PATH := $(CURDIR)/stubs

.PHONY: build test run

stubs/libdhnetsdk.so: stubs/dhnetsdk.c
	gcc -shared -fPIC -pthread -o $@ $<

build: stubs/libdhnetsdk.so
	dotnet build tests/BriteTro.Tests

# -noreset: Mono's WinForms opens the display twice, and a reset between the two drops the second
test: build
	xvfb-run -a -s "-screen 0 1280x1024x24 -noreset" mono $(PACKAGES)xunit.runner.console/2.9.3/tools/net48/xunit.console.exe $(TESTS)/BriteTro.Tests.dll

# Plays the devices on a scratch copy of stubs/devices.txt and a camera at 127.0.0.1:8080 (admin/admin)
run: build
	devices=$$(mktemp) && cp stubs/devices.txt $$devices && \
	{ python3 stubs/camera.py 8080 admin admin & camera=$$!; \
	DHNETSDK_DEVICES=$$devices mono $(OUT)/BriteTro.exe; kill $$camera; }
