#!/usr/bin/env python3
"""Stand-in for the Uniden BC75XLT scanner, a device no machine here has: not part of the program.

Opens a pseudo-terminal in raw mode, links its far end at the path given on the command line
(default /dev/ttyUSB0) and answers the program's remote commands there, lines ending in a
carriage return, fields separated by commas. Its memory lives only while it runs.
Mono's SerialPort needs stubs/serial_shim.c (LD_PRELOAD) to open the pseudo-terminal.

Usage: python3 stubs/bc75xlt_scanner.py [PATH]
"""
import os
import pty
import signal
import sys
import tty

NUMBERED = ("CIN", "SSP", "CSP")
SETTINGS = ("BPL", "KBP", "VOL", "SQL", "PRI", "SCG", "CSG", "SCO", "CLC")


class Scanner:
    def __init__(self):
        self.clear()

    def clear(self):
        self.memory = {}
        self.lockouts = []
        self.next_lockout = 0

    def answer(self, line):
        fields = line.split(",")
        cmd = fields[0]
        if cmd == "MDL":
            return "MDL,BC75XLT"
        if cmd == "VER":
            return "VER,Version 1.00.00 (stand-in)"
        if cmd in ("PRG", "EPG"):
            return cmd + ",OK"
        if cmd == "CLR":
            self.clear()
            return "CLR,OK"
        if cmd == "LOF" and len(fields) == 2:
            self.lockouts.append(fields[1])
            return "LOF,OK"
        if cmd == "GLF" and len(fields) == 1:
            if self.next_lockout >= len(self.lockouts):
                self.next_lockout = 0
                return "GLF,-1"
            self.next_lockout += 1
            return "GLF," + self.lockouts[self.next_lockout - 1]
        if cmd in NUMBERED and len(fields) >= 2:
            key = (cmd, fields[1])
            if len(fields) == 2:
                return ",".join([cmd, fields[1]] + self.memory.get(key, []))
            self.memory[key] = fields[2:]
            return cmd + ",OK"
        if cmd in SETTINGS:
            if len(fields) == 1:
                return ",".join([cmd] + self.memory.get(cmd, []))
            self.memory[cmd] = fields[1:]
            return cmd + ",OK"
        return "ERR"


def main():
    path = sys.argv[1] if len(sys.argv) > 1 else "/dev/ttyUSB0"
    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.islink(path):
        os.remove(path)
    os.symlink(os.ttyname(slave), path)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    print("BC75XLT stand-in on " + path, flush=True)
    scanner = Scanner()
    buffer = b""
    try:
        while True:
            buffer += os.read(master, 4096)
            while b"\r" in buffer:
                line, buffer = buffer.split(b"\r", 1)
                reply = scanner.answer(line.decode("ascii", "replace").strip("\n"))
                os.write(master, reply.encode("ascii") + b"\r")
    finally:
        os.remove(path)


if __name__ == "__main__":
    main()
