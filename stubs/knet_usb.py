#!/usr/bin/env python3
"""Stand-in for a K-Net's USB serial port taking web access files (a plain stand-in, not the
device's firmware).

Joined to a pseudo-terminal by socat, which hands it the terminal's bytes on standard input and
sends its standard output back:
  socat pty,raw,echo=0,link=/tmp/knet-usb EXEC:"python3 stubs/knet_usb.py FOLDER"
It answers "#LOAD name,length\r" with "LOAD READY\r", takes the packets that follow (2-byte id
counting from 1, 2-byte length of data + 2, the data, a 2-byte checksum: the sum of the data
bytes; all high byte first), and writes the file into FOLDER under the last part of its name.
A whole file is answered "LOAD OK\r"; a bad command, length, id or checksum "LOAD ERR n\r".
"""
import os
import sys

ERR_COMMAND, ERR_LENGTH, ERR_ID, ERR_CHECKSUM = 1, 2, 3, 4


def reply(text):
    os.write(1, (text + "\r").encode("ascii"))
    sys.stderr.write("-> %s\n" % text)


def main():
    folder = sys.argv[1]
    buffer = b""
    upload = None  # [name, length, next id, data] while a file is coming
    while True:
        chunk = os.read(0, 4096)
        if not chunk:
            return
        buffer += chunk
        while buffer:
            if upload is None:
                end = buffer.find(b"\r")
                if end < 0:
                    break
                command, buffer = buffer[:end].decode("ascii", "replace").strip(), buffer[end + 1:]
                sys.stderr.write("<- %s\n" % command)
                name, _, length = command[len("#LOAD "):].rpartition(",")
                if not command.startswith("#LOAD ") or not name or not length.isdigit():
                    reply("LOAD ERR %d" % ERR_COMMAND)
                elif int(length) == 0:
                    reply("LOAD ERR %d" % ERR_LENGTH)
                else:
                    upload = [os.path.basename(name.replace("\\", "/")), int(length), 1, b""]
                    reply("LOAD READY")
                continue
            if len(buffer) < 4:
                break
            packet_id = buffer[0] * 256 + buffer[1]
            size = buffer[2] * 256 + buffer[3]
            if len(buffer) < 4 + size:
                break
            data, checksum = buffer[4:2 + size], buffer[2 + size:4 + size]
            buffer = buffer[4 + size:]
            error = (ERR_ID if packet_id != upload[2] else
                     ERR_LENGTH if not 3 <= size <= 56 or len(upload[3]) + len(data) > upload[1] else
                     ERR_CHECKSUM if checksum[0] * 256 + checksum[1] != sum(data) % 65536 else 0)
            if error:
                upload = None
                buffer = b""
                reply("LOAD ERR %d" % error)
                continue
            upload[2] += 1
            upload[3] += data
            if len(upload[3]) == upload[1]:
                with open(os.path.join(folder, upload[0]), "wb") as output:
                    output.write(upload[3])
                upload = None
                reply("LOAD OK")


if __name__ == "__main__":
    main()
