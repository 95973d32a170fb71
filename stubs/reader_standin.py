#!/usr/bin/env python3
"""Stand-in for the USB serial NFC/RFID reader, which these machines lack. Not the device.

It creates a pseudo-terminal, links its device at PATH and answers the reader commands that
src/TWN4/Reader.cs sends: one line of hex digits ending in CR per command, one such line per
reply, numbers little-endian, a first reply byte of 00 for done.

What is in the reader's field is typed on standard input, one line each:
  tag TYPE ID [BITS]   a tag: TYPE is a hex tag type, ID is hex, BITS defaults to 8 per ID byte
  phone [MESSAGE]      a phone (NFC peer, type 87) that pushes the hex NDEF MESSAGE if given
  remove               the field is empty again

It prints what a user would see or hear on the device: LEDs, beeps, the tag types searched
when they change, the message a phone received and the phone's message read out.

Usage: reader_standin.py PATH [--version TEXT] [--no-snep]
"""
import argparse
import os
import pty
import select
import sys
import time
import tty

FRAGMENT = 128  # most bytes that move in one SNEP fragment
PHONE = 0x87


def le(data):
    return int.from_bytes(data, "little")


class Reader:
    def __init__(self, version, snep):
        self.version = version.encode("ascii")
        self.snep = snep  # whether SNEP initialisation succeeds
        self.leds = {}
        self.search = None  # (lf mask, hf mask) last set
        self.field = None  # ("tag", type, id, bits) or ("phone", id, message)
        self.to_phone = None  # [announced length, bytes so far]
        self.from_phone = 0  # bytes of the phone's message read so far
        self.in_use = False  # set by any command beyond the version query

    def say(self, text):
        print(text, flush=True)

    def set_led(self, gpio, state):
        if self.leds.get(gpio) != state:
            self.leds[gpio] = state
            self.say("LED %d %s" % (gpio, state))

    def phone(self):
        return self.field is not None and self.field[0] == "phone"

    def put_field(self, line):
        words = line.split()
        if not words:
            return
        if words[0] == "tag" and len(words) in (3, 4):
            ident = bytes.fromhex(words[2])
            bits = int(words[3]) if len(words) == 4 else 8 * len(ident)
            self.field = ("tag", int(words[1], 16), ident, bits)
        elif words[0] == "phone" and len(words) <= 2:
            message = bytes.fromhex(words[1]) if len(words) == 2 else b""
            self.field = ("phone", b"\x08" + os.urandom(3), message)
            self.to_phone = None
            self.from_phone = 0
        elif words[0] == "remove" and len(words) == 1:
            self.field = None
        else:
            print("unknown input: " + line.strip(), file=sys.stderr, flush=True)

    def searched(self, tag_type):
        if self.search is None:
            return False
        lf, hf = self.search
        if 0x40 <= tag_type < 0x60:
            return lf >> (tag_type - 0x40) & 1 == 1
        if 0x80 <= tag_type < 0xA0:
            return hf >> (tag_type - 0x80) & 1 == 1
        return False

    def command(self, cmd):
        """Returns the reply bytes for one command."""
        op, args = cmd[:2], cmd[2:]
        self.in_use = self.in_use or op != b"\x00\x04"
        if op == b"\x00\x04" and len(args) == 1:
            text = self.version[: args[0]]
            return bytes([0, len(text)]) + text
        if op == b"\x04\x00" and len(args) == 3:
            return b"\x00"
        if op in (b"\x04\x02", b"\x04\x03") and len(args) == 1:
            self.set_led(args[0], "on" if op == b"\x04\x02" else "off")
            return b"\x00"
        if op == b"\x04\x05" and len(args) == 5:
            self.set_led(args[0], "blinking (%d ms on, %d ms off)" % (le(args[1:3]), le(args[3:5])))
            return b"\x00"
        if op == b"\x04\x07" and len(args) == 7:
            self.say("beep: volume %d, %d Hz, %d ms on, %d ms off"
                     % (args[0], le(args[1:3]), le(args[3:5]), le(args[5:7])))
            return b"\x00"
        if op == b"\x05\x02" and len(args) == 8:
            search = (le(args[0:4]), le(args[4:8]))
            if search != self.search:
                self.search = search
                self.say("searching tag types: LF mask %08X, HF mask %08X" % search)
            return b"\x00"
        if op == b"\x05\x00" and len(args) == 1:
            if self.field is None:
                return b"\x00\x00"
            if self.phone():
                tag_type, ident = PHONE, self.field[1]
                bits = 8 * len(ident)
            else:
                _, tag_type, ident, bits = self.field
            if not self.searched(tag_type):
                return b"\x00\x00"
            ident = ident[: args[0]]
            return bytes([0, 1, tag_type, bits, len(ident)]) + ident
        if op == b"\x18\x00" and not args:
            return b"\x00\x01" if self.snep else b"\x00\x00"
        if op == b"\x18\x01" and not args:
            return b"\x00\x02" if self.phone() else b"\x00\x01"
        if op == b"\x18\x02" and len(args) == 1:
            ready = 0
            if self.phone() and args[0] == 0 and self.to_phone is not None:
                ready = self.to_phone[0] - len(self.to_phone[1])
            elif self.phone() and args[0] == 1:
                ready = len(self.field[2]) - self.from_phone
            return b"\x00" + min(ready, FRAGMENT).to_bytes(2, "little")
        if op == b"\x18\x03" and len(args) == 4:
            if not self.phone():
                return b"\x00\x00"
            self.to_phone = [le(args), b""]
            return b"\x00\x01"
        if op == b"\x18\x04" and len(args) >= 2:
            data = args[2 : 2 + le(args[0:2])]
            if not self.phone() or self.to_phone is None or len(data) != le(args[0:2]):
                return b"\x00\x00"
            self.to_phone[1] += data
            if len(self.to_phone[1]) >= self.to_phone[0]:
                self.say("phone received: " + self.to_phone[1].hex().upper())
                self.to_phone = None
            return b"\x00\x01"
        if op == b"\x18\x05" and not args:
            if self.phone() and self.from_phone < len(self.field[2]):
                return b"\x00\x01" + len(self.field[2]).to_bytes(4, "little")
            return b"\x00\x00"
        if op == b"\x18\x06" and len(args) == 2:
            if not self.phone():
                return b"\x00\x00"
            message = self.field[2]
            data = message[self.from_phone : self.from_phone + le(args)]
            self.from_phone += len(data)
            if data and self.from_phone == len(message):
                self.say("phone message read out: " + message.hex().upper())
            return b"\x00\x01" + len(data).to_bytes(2, "little") + data
        return b"\x01"


def main():
    parser = argparse.ArgumentParser(description="Stand-in for the USB serial NFC/RFID reader.")
    parser.add_argument("path", help="where to link the stand-in's serial device")
    parser.add_argument("--version", default="TWN4/CF1.47/PRS1.02", help="version text it reports")
    parser.add_argument("--no-snep", action="store_true", help="refuse SNEP initialisation")
    options = parser.parse_args()

    reader = Reader(options.version, not options.no_snep)
    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.lexists(options.path):
        os.remove(options.path)
    os.symlink(os.ttyname(slave), options.path)
    # The program's side stays closed here, so the end of its connection shows as a hang-up.
    os.close(slave)

    poller = select.poll()
    poller.register(master, select.POLLIN)
    poller.register(sys.stdin, select.POLLIN)
    received = b""
    typed = ""
    port_open = False
    try:
        while True:
            for fd, event in poller.poll(200):
                if fd == master:
                    try:
                        data = os.read(master, 4096) if event & select.POLLIN else b""
                    except OSError:
                        data = b""
                    if data:
                        received += data
                        port_open = True
                        continue
                    # A connection refused after the version query is not reported.
                    if port_open and reader.in_use:
                        reader.say("port closed")
                    port_open = reader.in_use = False
                    received = b""
                    time.sleep(0.05)
                else:
                    data = os.read(fd, 4096)
                    typed += data.decode("ascii", "replace")
                    while "\n" in typed:
                        line, typed = typed.split("\n", 1)
                        reader.put_field(line)
                    if not data:
                        poller.unregister(fd)
            while b"\r" in received:
                line, received = received.split(b"\r", 1)
                line = line.strip()
                if not line:
                    continue
                try:
                    reply = reader.command(bytes.fromhex(line.decode("ascii")))
                except ValueError:
                    reply = b"\x01"
                os.write(master, reply.hex().upper().encode("ascii") + b"\r")
    except KeyboardInterrupt:
        pass
    finally:
        if os.path.islink(options.path):
            os.remove(options.path)


if __name__ == "__main__":
    main()
