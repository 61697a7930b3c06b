'use strict';
// Exact numbers for the MongoDB stand-in. Every BSON number (int32, int64, double, decimal128)
// becomes a Num, which keeps its BSON type and, for int/long/decimal, its exact value as
// coefficient * 10^exponent (BigInt). mingo compares and hashes such objects through their
// toString() and their enumerable keys, so both return an order-preserving key string:
// equal numbers of any type give the same key and keys sort in numeric order.

const RANK = { int: 0, long: 1, double: 2, decimal: 3 };
const INT32_MIN = -(2n ** 31n), INT32_MAX = 2n ** 31n - 1n;
const INT64_MIN = -(2n ** 63n), INT64_MAX = 2n ** 63n - 1n;
const DIGITS = 34; // Decimal128 precision

// parse "-12.50", "1.2E+5", "1e-7", "NaN", "Infinity" into { c: BigInt, q: exponent } or { d: special }
function parse(s) {
  s = String(s).trim();
  if (/^[-+]?(nan|inf(inity)?)$/i.test(s)) return { d: Number(s.replace(/inf$/i, 'Infinity').replace(/^([-+]?)nan$/i, 'NaN')) };
  const m = /^([-+]?)(\d*)(?:\.(\d*))?(?:[eE]([-+]?\d+))?$/.exec(s);
  if (!m) throw new Error('not a number: ' + s);
  const frac = m[3] || '';
  const c = BigInt((m[2] || '0') + frac || '0');
  return { c: m[1] === '-' ? -c : c, q: Number(m[4] || 0) - frac.length };
}

const pow10 = (n) => 10n ** BigInt(n);
const abs = (c) => (c < 0n ? -c : c);

// round a coefficient to at most `digits` digits, half to even
function roundTo(c, q, digits = DIGITS) {
  const len = abs(c).toString().length;
  if (len <= digits) return { c, q };
  const n = len - digits, div = pow10(n);
  let quo = abs(c) / div;
  const rem = abs(c) % div;
  if (rem * 2n > div || (rem * 2n === div && quo % 2n === 1n)) quo += 1n;
  return { c: c < 0n ? -quo : quo, q: q + n };
}

function makeKey(n) {
  if (n.c === null) {
    const d = n.d;
    if (Number.isNaN(d)) return '!';
    if (d === Infinity) return '3';
    if (d === -Infinity) return '0!';
    const p = parse(String(d));
    return keyOf(p.c, p.q);
  }
  return keyOf(n.c, n.q);
}

function keyOf(c, q) {
  if (c === 0n) return '1';
  let s = abs(c).toString();
  const e = q + s.length - 1; // exponent of the leading digit
  s = s.replace(/0+$/, '');
  if (c > 0n) return '2' + String(e + 10000).padStart(5, '0') + s;
  let t = '';
  for (const ch of s) t += String(9 - Number(ch));
  return '0' + String(10000 - e).padStart(5, '0') + t + '~';
}

class Num {
  #t; #c; #q; #d;
  constructor(t, c, q, d) {
    this.#t = t; this.#c = c; this.#q = q; this.#d = d;
    this.k = makeKey({ c, q, d });
  }
  static int(v) { return new Num('int', BigInt(v), 0, null); }
  static long(v) { return new Num('long', BigInt(v), 0, null); }
  static double(v) { return new Num('double', null, 0, Number(v)); }
  static decimal(s) {
    const p = parse(s);
    return p.d !== undefined ? new Num('decimal', null, 0, p.d) : new Num('decimal', p.c, p.q, null);
  }
  // a JavaScript number: int when it is a 32-bit integer, else double
  static from(v) {
    if (v instanceof Num) return v;
    if (typeof v === 'bigint') return Num.long(v);
    return Number.isInteger(v) && v >= -2147483648 && v <= 2147483647 && !Object.is(v, -0) ? Num.int(v) : Num.double(v);
  }
  get type() { return this.#t; }
  get exact() { return this.#c !== null; }
  // exact coefficient/exponent; a double goes through its shortest decimal form
  get parts() {
    if (this.#c !== null) return { c: this.#c, q: this.#q };
    const p = parse(String(this.#d));
    return p.d !== undefined ? null : { c: p.c, q: p.q };
  }
  get bigint() { const p = this.parts; return p.q >= 0 ? p.c * pow10(p.q) : p.c / pow10(-p.q); }
  valueOf() { return this.#c === null ? this.#d : Number(this.#c.toString() + 'e' + this.#q); }
  toString() { return this.k; }
  // decimal text with its exponent kept, as Decimal128.fromString reads it
  text() {
    if (this.#c === null) return String(this.#d);
    return this.#q === 0 ? this.#c.toString() : this.#c.toString() + 'E' + this.#q;
  }
  isZero() { return this.#c === null ? this.#d === 0 : this.#c === 0n; }
  neg() {
    if (this.#c === null) return new Num(this.#t, null, 0, -this.#d);
    return fit(this.#t, -this.#c, this.#q);
  }
}

// a result of the given type; int overflows to long, long to double
function fit(t, c, q) {
  if (t === 'int' && (c < INT32_MIN || c > INT32_MAX)) t = 'long';
  if (t === 'long' && (c < INT64_MIN || c > INT64_MAX)) return Num.double(Number(c));
  if (t === 'decimal') { const r = roundTo(c, q); return new Num('decimal', r.c, r.q, null); }
  if (t === 'double') return Num.double(Number(c.toString() + 'e' + q));
  return new Num(t, c, 0, null);
}

function resultType(a, b, op) {
  let t = RANK[a.type] >= RANK[b.type] ? a.type : b.type;
  if (op === 'div' && t !== 'decimal') t = 'double';
  return t;
}

function special(t, a, b, fn) {
  return t === 'decimal' ? Num.decimal(String(fn(a.valueOf(), b.valueOf()))) : Num.double(fn(a.valueOf(), b.valueOf()));
}

function add(a, b) {
  a = Num.from(a); b = Num.from(b);
  const t = resultType(a, b);
  if (t === 'double') return Num.double(a.valueOf() + b.valueOf());
  const x = a.parts, y = b.parts;
  if (!x || !y) return special(t, a, b, (u, v) => u + v);
  const q = Math.min(x.q, y.q);
  return fit(t, x.c * pow10(x.q - q) + y.c * pow10(y.q - q), q);
}

function sub(a, b) { return add(a, Num.from(b).neg()); }

function mul(a, b) {
  a = Num.from(a); b = Num.from(b);
  const t = resultType(a, b);
  if (t === 'double') return Num.double(a.valueOf() * b.valueOf());
  const x = a.parts, y = b.parts;
  if (!x || !y) return special(t, a, b, (u, v) => u * v);
  return fit(t, x.c * y.c, x.q + y.q);
}

function div(a, b) {
  a = Num.from(a); b = Num.from(b);
  const t = resultType(a, b, 'div');
  if (t === 'double') return Num.double(a.valueOf() / b.valueOf());
  const x = a.parts, y = b.parts;
  if (!x || !y || y.c === 0n) return special(t, a, b, (u, v) => u / v);
  // enough digits for 34 significant ones, then drop trailing zeros down to the ideal exponent
  const k = DIGITS + 2 + abs(y.c).toString().length;
  let c = (x.c * pow10(k)) / y.c, q = x.q - y.q - k;
  const r = roundTo(c, q); c = r.c; q = r.q;
  const ideal = x.q - y.q;
  while (q < ideal && c % 10n === 0n && c !== 0n) { c /= 10n; q++; }
  if (c === 0n) q = ideal;
  return new Num('decimal', c, q, null);
}

// round (half to even) or truncate to `places` decimal places, keeping the type
function round(a, places, truncate) {
  a = Num.from(a);
  if (a.type === 'double') {
    const f = 10 ** places, v = a.valueOf() * f;
    let r = truncate ? Math.trunc(v) : Math.round(v);
    if (!truncate && Math.abs(v % 1) === 0.5 && r % 2 !== 0) r -= 1;
    return Num.double(r / f);
  }
  const p = a.parts;
  if (!p || p.q >= -places) return a;
  const div = pow10(-places - p.q);
  let quo = abs(p.c) / div;
  const rem = abs(p.c) % div;
  if (!truncate && (rem * 2n > div || (rem * 2n === div && quo % 2n === 1n))) quo += 1n;
  return fit(a.type, p.c < 0n ? -quo : quo, -places);
}

function convert(a, t) {
  a = Num.from(a);
  if (t === 'double') return Num.double(a.valueOf());
  if (t === 'decimal') return a.type === 'double' ? Num.decimal(String(a.valueOf())) : a.exact ? new Num('decimal', a.parts.c, a.parts.q, null) : Num.decimal(String(a.valueOf()));
  return fit(t, a.bigint, 0);
}

module.exports = { Num, add, sub, mul, div, round, convert };
