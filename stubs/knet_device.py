#!/usr/bin/env python3
"""Stand-in for a K-Net room controller, the device SiteKeeper watches (a plain stand-in, not the
device's firmware).

Started with one loopback address, it listens there on UDP (the device port, 50000 by default) for
the K-Net text protocol written in README.md, and on HTTP (port 80 by default) for the room's
ini file, /knet.ini. Every answer comes from its state: display power, lamp hours and their
maximum, a memory figure, and secure mode with the password that LOGIN is checked against.

Lines typed on standard input:
  device,group,STATUS[,text]   push "@ALERT device,group,STATUS[,text]" to the program
  busy                         answer the next command with error 6 (busy)
Each command received and each reply sent is printed on standard output.
"""
import argparse
import socket
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

ERR_UNKNOWN, ERR_PARAMETER, ERR_LOGIN, ERR_NO_MACRO, ERR_BUSY = 1, 2, 4, 5, 6


class Device:
    def __init__(self, args):
        self.display = args.display
        self.power = args.power == "on"
        self.lamp = args.lamp
        self.max_lamp = args.max_lamp
        self.mem = args.mem
        self.password = args.secure
        self.logged_in = False
        self.macros = [m.strip().upper() for m in args.macros.split(",") if m.strip()]
        self.busy = False
        self.peer = None
        self.lock = threading.Lock()

    def ini_file(self):
        return ("[KNet]\r\nMainDisplay=%s\r\nMaxLampHours=%d\r\nPowerQuery=1\r\nLampHourQuery=1\r\n"
                "OnMacro=%d\r\nOffMacro=%d\r\n" % (self.display, self.max_lamp,
                                                  "ON" in self.macros, "OFF" in self.macros))

    def answer(self, command):
        """Returns (reply, alert or None) for one "#NAME[ params]" command."""
        name, _, params = command.lstrip("#").partition(" ")
        tag = name.rstrip("?")
        with self.lock:
            if self.busy:
                self.busy = False
                return "%s ERR %d" % (tag, ERR_BUSY), None
            if name == "STATUS?":
                return "STATUS OK", None
            if name == "MEM?":
                return "MEM %d" % self.mem, None
            if name == "SECURE?":
                return "SECURE %s" % ("ON" if self.password is not None else "OFF"), None
            if name == "LOGIN":
                self.logged_in = params == self.password
                return "LOGIN %s" % ("OK" if self.logged_in else "FAIL"), None
            if name not in ("DISPLAY?", "LAMP?", "MAXLAMP?", "ROOM-ON", "ROOM-OFF"):
                return "%s ERR %d" % (tag, ERR_UNKNOWN), None
            if self.password is not None and not self.logged_in:
                return "%s ERR %d" % (tag, ERR_LOGIN), None
            if name.endswith("?"):
                if params.upper() != self.display.upper():
                    return "%s ERR %d" % (tag, ERR_PARAMETER), None
                value = {"DISPLAY": "ON" if self.power else "IDLE",
                         "LAMP": str(self.lamp), "MAXLAMP": str(self.max_lamp)}[tag]
                return "%s %s" % (tag, value), None
            macro = name.split("-")[1]
            if macro not in self.macros:
                return "%s ERR %d" % (tag, ERR_NO_MACRO), None
            self.power = macro == "ON"
            return "%s OK" % tag, "%s,POWER,%s" % (self.display, "ON" if self.power else "IDLE")


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("address", help="loopback address to listen on, 127.0.0.x")
    parser.add_argument("--port", type=int, default=50000, help="device (UDP) port")
    parser.add_argument("--http-port", type=int, default=80, help="port of the ini file's web server")
    parser.add_argument("--display", default="PROJECTOR", help="main display's port name")
    parser.add_argument("--power", choices=("on", "off"), default="off")
    parser.add_argument("--lamp", default="1500", help="lamp hours, or STATUS,hours")
    parser.add_argument("--max-lamp", type=int, default=2000, help="lamp hour maximum")
    parser.add_argument("--mem", type=int, default=1024, help="memory figure")
    parser.add_argument("--secure", metavar="PASSWORD", help="secure mode on, with this password")
    parser.add_argument("--macros", default="ON,OFF", help="macros the room has: ON, OFF or both")
    args = parser.parse_args()
    device = Device(args)

    udp = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    udp.bind((args.address, args.port))

    def send(text, peer):
        udp.sendto((text + "\r").encode("ascii"), peer)
        print("-> " + text, flush=True)

    class IniHandler(BaseHTTPRequestHandler):
        def do_GET(self):
            if self.path.lower() != "/knet.ini":
                self.send_error(404)
                return
            body = device.ini_file().encode("ascii")
            self.send_response(200)
            self.send_header("Content-Type", "text/plain")
            self.send_header("Content-Length", str(len(body)))
            self.end_headers()
            self.wfile.write(body)

        def log_message(self, *_):
            pass

    http = ThreadingHTTPServer((args.address, args.http_port), IniHandler)
    threading.Thread(target=http.serve_forever, daemon=True).start()

    def read_input():
        for line in sys.stdin:
            line = line.strip()
            if line == "busy":
                with device.lock:
                    device.busy = True
            elif line and device.peer:
                send("@ALERT " + line, device.peer)

    threading.Thread(target=read_input, daemon=True).start()
    print("K-Net stand-in on %s, UDP %d, HTTP %d" % (args.address, args.port, args.http_port), flush=True)
    while True:
        data, peer = udp.recvfrom(2048)
        device.peer = peer
        for command in data.decode("ascii", "replace").split("\r"):
            if command.strip():
                print("<- " + command.strip(), flush=True)
                reply, alert = device.answer(command.strip())
                send(reply, peer)
                if alert:
                    send("@ALERT " + alert, peer)


if __name__ == "__main__":
    main()
